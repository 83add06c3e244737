/*
 * Carries an encrypted token together with an encrypted random key.
 */
namespace DeviceProvisioningDesktopApp.Model
{
    public class JwtInfo
    {
        public string EncryptedToken { get; set; }
        public string EncryptedRandomKey { get; set; }
    }
}
