/*
 * Holds one entry as a string id with a string value.
 */
namespace DeviceProvisioningDesktopApp.Model
{
    public class Metadata
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
