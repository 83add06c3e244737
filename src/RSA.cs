/*
 * Encrypts a UTF-8 string with an RSA public key given as XML and returns the result as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DeviceProvisioningDesktopApp
{
    public static class RSA
    {
        // RSA-OAEP (SHA-1) with the public key given as XML.
        public static string Encrypt(string text, string publicKeyXml, int keySize)
        {
            using (var rsaProvider = new RSACryptoServiceProvider(keySize))
            {
                rsaProvider.FromXmlString(publicKeyXml);
                // With OAEP and SHA-1 the text may be at most key bytes minus 42, so 214 bytes for
                // a 2048-bit key.
                return Convert.ToBase64String(rsaProvider.Encrypt(Encoding.UTF8.GetBytes(text), true));
            }
        }
    }
}
