/*
 * Per-device record: type, environment, assigned hub, PFX file, the password that opens it, and
 * certificate expiry.
 */
using System;

namespace DeviceProvisioningDesktopApp.Model
{
    public class DeviceIothubData
    {
        public string DeviceType { get; set; }
        public string SecureString { get; set; }
        public string PfxFile { get; set; }
        public string AssignedHub { get; set; }
        public DateTimeOffset CertificateExpiryDate { get; set; }
        public string Environment { get; set; }
    }
}
