// Stand-in for the device SDK's Message, authentication and transport types: only the members the program calls.
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Microsoft.Azure.Devices.Client
{
    public class Message
    {
        public Message(byte[] byteArray)
        {
            Bytes = byteArray;
        }

        internal byte[] Bytes { get; }
        public string ContentEncoding { get; set; }
        public string ContentType { get; set; }
        public IDictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public class DeviceAuthenticationWithX509Certificate
    {
        public DeviceAuthenticationWithX509Certificate(string deviceId, X509Certificate2 certificate)
        {
            DeviceId = deviceId;
            Certificate = certificate;
        }

        internal string DeviceId { get; }
        internal X509Certificate2 Certificate { get; }
    }

    public enum TransportType
    {
        /// <summary>
        /// Only one value exists here; the SDK's enum also offers AMQP, HTTP and other MQTT modes.
        /// </summary>
        Mqtt_Tcp_Only
    }
}
