/*
 * Decrypts a byte buffer with AES-256 in CBC mode, using a key and IV derived from a password by
 * repeated SHA-1 hashing. OpenSSLDecrypt is the only public entry: it derives a 32-byte key and a
 * 16-byte IV through DeriveKeyAndIV, then hands both to DecryptStringFromBytesAes. No state is
 * kept between calls. A failure inside decryption comes back as null, while a null or empty
 * argument throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Diagnostics;

//
// C#으로 OpenSSL을 이용해 AES로 암호화된 파일을 복호화 하는 코드
//
namespace CommonLib.Backup
{
    public class OpenSSLDecryptor
    {
        public byte[] OpenSSLDecrypt(byte[] encryptedBytes, byte[] btPassword)
        {
            byte[] btDesSalt = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

            byte[] key, iv;
            // Count 5 means five hashes per block: one SHA-1 over the concatenated input and four
            // more over the previous digest.
            DeriveKeyAndIV(btPassword, btDesSalt, 5, out key, out iv);

            return DecryptStringFromBytesAes(encryptedBytes, key, iv);
        }

        /// <summary>
        /// Builds block D1 as SHA-1 applied count times to data plus salt, and each later block the
        /// same way over the previous block plus data plus salt, appending blocks until at least 48
        /// bytes exist. A SHA-1 digest is 20 bytes, so three blocks give 60 bytes: bytes 0 to 31
        /// become the key, 32 to 47 the IV, and the last 12 are unused. A null salt is left out of
        /// every concatenation, and a count of 1 or less gives a single hash per block.
        /// </summary>
        private static void DeriveKeyAndIV(byte[] data, byte[] salt, int count, out byte[] key, out byte[] iv)
        {
            List<byte> concatenatedHashes = new List<byte>();

            byte[] currentHash = new byte[0];
            int preHashLength = data.Length + (salt != null ? salt.Length : 0);
            byte[] preHash = new byte[preHashLength];

            System.Buffer.BlockCopy(data, 0, preHash, 0, data.Length);
            if (salt != null)
                System.Buffer.BlockCopy(salt, 0, preHash, data.Length, salt.Length);
            
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            currentHash = sha1.ComputeHash(preHash);            

            for (int i = 1; i < count; i++)
                currentHash = sha1.ComputeHash(currentHash);

            concatenatedHashes.AddRange(currentHash);

            // 48 is 32 key bytes plus 16 IV bytes; with 20-byte digests the total goes 20, 40, 60,
            // so this loop runs twice.
            while (concatenatedHashes.Count < 48)
            {
                preHashLength = currentHash.Length + data.Length + (salt != null ? salt.Length : 0);
                preHash = new byte[preHashLength];

                // Chaining on the previous digest makes each block differ, even though data and
                // salt are the same every round.
                System.Buffer.BlockCopy(currentHash, 0, preHash, 0, currentHash.Length);
                System.Buffer.BlockCopy(data, 0, preHash, currentHash.Length, data.Length);
                if (salt != null)
                    System.Buffer.BlockCopy(salt, 0, preHash, currentHash.Length + data.Length, salt.Length);
                
                currentHash = sha1.ComputeHash(preHash);

                for (int i = 1; i < count; i++)
                    currentHash = sha1.ComputeHash(currentHash);

                concatenatedHashes.AddRange(currentHash);
            }
            sha1.Clear();
            sha1.Dispose();

            key= new byte[32];
            iv = new byte[16];
            concatenatedHashes.CopyTo(0, key, 0, 32);
            concatenatedHashes.CopyTo(32, iv, 0, 16);            
        }

        /// <summary>
        /// Decrypts the whole buffer in one TransformFinalBlock call, which also strips the padding
        /// (PKCS7 is the RijndaelManaged default). Any exception there, such as a padding error
        /// from a wrong password, is traced and null is returned. The algorithm object is cleared
        /// in finally either way.
        /// </summary>
        private static byte[] DecryptStringFromBytesAes(byte[] cipherText, byte[] key, byte[] iv)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (key == null || key.Length <= 0)
                throw new ArgumentNullException("key");
            if (iv == null || iv.Length <= 0)
                throw new ArgumentNullException("iv");

            // Declare the RijndaelManaged object
            // used to decrypt the data.
            RijndaelManaged AES = null;
            byte[] btDecrypted = null;

            try
            {
                // Create a RijndaelManaged object
                // with the specified key and IV.
                AES = new RijndaelManaged();
                AES.Mode = CipherMode.CBC;
                // KeySize and BlockSize are set before Key and IV because changing a size discards
                // the current key or IV; in the other order the assigned values would be lost.
                AES.KeySize = 256;
                AES.BlockSize = 128;
                // The key must be 32 bytes for KeySize 256 and the IV 16 bytes for the 128-bit
                // block, which is exactly what DeriveKeyAndIV produces.
                AES.Key = key;
                AES.IV = iv;

                // Create a decryptor to perform the stream transform.
                ICryptoTransform decryptor = AES.CreateDecryptor(AES.Key, AES.IV);

                // The input must be a whole number of 16-byte blocks; for example, 48 bytes
                // decrypt to at most 47 bytes once the padding is removed.
                btDecrypted = decryptor.TransformFinalBlock(cipherText, 0, cipherText.Length);
            }
            catch (System.Exception e)
            {
                Trace.WriteLine("[EXCEPTION] DecryptStringFromBytesAes : " + e.Message);
            }
            finally
            {
                if (AES != null)
                    AES.Clear();
            }

            return btDecrypted;
        }
    }
}
