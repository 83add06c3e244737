// Stand-in for the device SDK's SecurityProviderX509Certificate: holds the device certificate.
using System.Security.Cryptography.X509Certificates;

namespace Microsoft.Azure.Devices.Shared
{
    public class SecurityProviderX509Certificate
    {
        private readonly X509Certificate2 certificate;

        public SecurityProviderX509Certificate(X509Certificate2 certificate, X509Certificate2Collection certificateChain)
        {
            // The chain is dropped here; the SDK keeps it for GetAuthenticationCertificateChain.
            this.certificate = certificate;
        }

        public X509Certificate2 GetAuthenticationCertificate()
        {
            return certificate;
        }
    }
}
