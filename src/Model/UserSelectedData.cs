/*
 * The message choices a user made: topic, message type, send frequency and message text.
 */
namespace DeviceProvisioningDesktopApp.Model
{
    public class UserSelectedData
    {
        public string Topic { get; set; }
        public string MessageType { get; set; }
        public string Frequency { get; set; }
        public string Message { get; set; }
    }
}
