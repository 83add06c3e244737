/*
 * A data holder that carries a single device identifier string.
 */
namespace DeviceProvisioningDesktopApp.Model
{
    public class Device
    {
        public string DeviceId { get; set; }
    }
}
