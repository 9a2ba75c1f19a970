using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IOFlasher.Common
{
    /// <summary>
    /// The encoding of the project file (.ioproj) and of main.iof: every buffer is stored
    /// AES-encrypted with the key and IV below, so a file written on one machine opens on another.
    /// Also the MD5 checksums written beside them.
    /// </summary>
    public static class clsSecurity
    {
        // Fixed for the file format: changing either makes every saved project unreadable.
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("IOFlasher.Project.File.Key.2019!");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("IOFlasher.IV.16b");

        /// <summary>
        /// AES-CBC with PKCS7 padding, so any length round-trips: an empty buffer becomes one
        /// 16-byte block and decrypts back to empty.
        /// </summary>
        public static byte[] Encrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.EncryptCbc(data, IV);
            }
        }

        /// <summary>
        /// Throws CryptographicException for bytes that Encrypt did not write.
        /// </summary>
        public static byte[] Decrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.DecryptCbc(data, IV);
            }
        }

        /// <summary>
        /// MD5 of the file's bytes as upper-case hex without dashes.
        /// </summary>
        public static string CalculateMD5(string fileName)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(fileName))).Replace("-", "");
            }
        }

        /// <summary>
        /// MD5 of the text (UTF-8) as upper-case hex without dashes.
        /// </summary>
        public static string CalculateMD5_create(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }
    }
}
