/*
 * A provisioning answer: whether a hub was assigned, the hub's name, the PFX, its password and the
 * certificate expiry.
 */
using System;

namespace DeviceProvisioningDesktopApp.Model
{
    public class IothubConnectionInfo
    {
        public bool Assigned { get; set; }
        public string AssignedIoTHubName { get; set; }
        public string PfxFile { get; set; }
        public string SecureString { get; set; }
        public DateTimeOffset CertificateExpiryDate { get; set; }
    }
}
