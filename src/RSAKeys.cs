/*
 * Turns a PEM-encoded RSA public key into an RSACryptoServiceProvider by reading it with
 * BouncyCastle and converting its parameters.
 */
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace DeviceProvisioningDesktopApp
{
    public static class RSAKeys
    {
        public static RSACryptoServiceProvider ImportPublicKey(string pem)
        {
            // Any PEM object other than RSA key parameters fails this cast.
            var keyParameters = (RsaKeyParameters)new PemReader(new StringReader(pem)).ReadObject();
            var rsaProvider = new RSACryptoServiceProvider();
            rsaProvider.ImportParameters(DotNetUtilities.ToRSAParameters(keyParameters));
            return rsaProvider;
        }
    }
}
