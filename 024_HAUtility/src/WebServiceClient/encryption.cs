/*
 * Encrypts a password string with Rijndael at its default 128-bit block, i.e. AES, under the fixed
 * key from SetKey and a fresh random IV on each call. EncryptPW calls Enc_AES, which generates the
 * IV, passes key and IV to EncryptStringToBytes_AES, and returns the IV followed by the
 * ciphertext. Because the IV is random, the same password gives different bytes on each call.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;


namespace HAUtility.WebServiceClient
{
	internal class encryption
	{

        public byte[] SetKey()
        {
            byte[] plainbytes = { 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };

            return plainbytes;
        }

        public byte[] EncryptPW(string password)
        {
            return Enc_AES(password);
        }

        /// <summary>
        /// Writes the text through a StreamWriter, UTF-8 by default, into a CryptoStream over a
        /// MemoryStream, in the default CBC mode with PKCS7 padding. Disposing the writer flushes
        /// it and makes the CryptoStream write its final padded block, which is why the bytes are
        /// taken only after the finally block. MemoryStream.ToArray still works after disposal.
        /// </summary>
        public byte[] EncryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("StrongPW : Key!!!");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("StrongPW : IV!!!");

            System.IO.MemoryStream mStream = null;
            CryptoStream cStream = null;
            StreamWriter sWriter = null;
            RijndaelManaged rijndael = null;
            try
            {
                // Create an RijndaelManaged object
                // with the specified key and IV.
                rijndael = new RijndaelManaged();
                rijndael.Key = Key;
                rijndael.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);

                mStream = new MemoryStream();
                cStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write);
                sWriter = new StreamWriter(cStream);

                sWriter.Write(plainText);
            }
            finally
            {
                if (sWriter != null)
                    sWriter.Dispose();
                if (cStream != null)
                    cStream.Dispose();
                if (mStream != null)
                    mStream.Dispose();
                if (rijndael != null)
                {
                    rijndael.Clear();
                    rijndael.Dispose();
                }
            }

            // Return the encrypted bytes from the memory stream.
            return mStream.ToArray();
        }
        public byte[] Enc_AES(string strPwd)
        {
            byte[] pwd = null;
            // This array is replaced by rm.IV below; with the default 128-bit block the IV is 16
            // bytes.
            byte[] oIV = new byte[16];

            try
            {

                System.Security.Cryptography.RijndaelManaged rm = new System.Security.Cryptography.RijndaelManaged();

                rm.Key = SetKey();
                rm.GenerateIV();
                oIV = rm.IV;
                pwd = this.EncryptStringToBytes_AES(strPwd, rm.Key, rm.IV);

                // Output layout: IV in bytes 0–15, ciphertext after it. For example, an
                // 8-character ASCII password pads to one 16-byte block, giving 32 bytes; a
                // 16-character one pads to two blocks, giving 48.
                byte[] algamalIV = new byte[oIV.Length + pwd.Length];
                System.Array.Copy(oIV, 0, algamalIV, 0, oIV.Length);
                System.Array.Copy(pwd, 0, algamalIV, oIV.Length, pwd.Length);

                return algamalIV;
            }
            catch
            {
                // Any exception from the steps above ends here. The method returns null instead of
                // throwing, so callers must handle a null result.
                Console.Read();
                return null;
            }
        }
	}
}
