/*
 * Encrypts text with AES under a fresh key on each call and keeps that key in a static field, so
 * GetRandomKeyText must follow the Encrypt it belongs to.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DeviceProvisioningDesktopApp
{
    public static class Rijndael
    {
        /// <summary>
        /// Null before the first Encrypt, so GetRandomKeyText would throw then; every Encrypt
        /// overwrites it.
        /// </summary>
        private static byte[] randomKey;

        // AES-256-CBC with a fresh random key; the IV goes in front of the cipher text.
        public static string Encrypt(string text)
        {
            using (var rijndael = new RijndaelManaged())
            {
                randomKey = rijndael.Key;
                byte[] plainBytes = Encoding.UTF8.GetBytes(text);
                byte[] cipherBytes = rijndael.CreateEncryptor().TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                // The 16-byte IV leads the output, so a reader splits it off first.
                return Convert.ToBase64String(rijndael.IV.Concat(cipherBytes).ToArray());
            }
        }

        public static string GetRandomKeyText()
        {
            return Convert.ToBase64String(randomKey);
        }
    }
}
