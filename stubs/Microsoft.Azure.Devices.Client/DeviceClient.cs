// Stand-in for the device SDK's DeviceClient: MQTT 3.1.1 over TLS to the hub on port 8883,
// presenting the device certificate; each message is a QoS 1 PUBLISH confirmed by its PUBACK.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Azure.Devices.Client
{
    public class DeviceClient
    {
        private readonly string hostname;
        private readonly DeviceAuthenticationWithX509Certificate authentication;
        private readonly SemaphoreSlim streamLock = new SemaphoreSlim(1);
        private TcpClient tcpClient;
        private SslStream stream;
        private ushort packetId;

        private DeviceClient(string hostname, DeviceAuthenticationWithX509Certificate authentication)
        {
            this.hostname = hostname;
            this.authentication = authentication;
        }

        public static DeviceClient Create(string hostname, DeviceAuthenticationWithX509Certificate authentication, TransportType transportType)
        {
            // transportType is ignored here and the client always speaks MQTT over TLS on port
            // 8883, whereas the SDK chooses its protocol from this argument.
            return new DeviceClient(hostname, authentication);
        }

        public async Task OpenAsync()
        {
            tcpClient = new TcpClient();
            await tcpClient.ConnectAsync(hostname, 8883).ConfigureAwait(false);
            stream = new SslStream(tcpClient.GetStream(), false, (sender, certificate, chain, errors) => true);
            var clientCertificates = new X509CertificateCollection { authentication.Certificate };
            await stream.AuthenticateAsClientAsync(hostname, clientCertificates, SslProtocols.Tls12, false).ConfigureAwait(false);
            var body = new List<byte>();
            body.AddRange(EncodeString("MQTT"));
            body.AddRange(new byte[] { 4, 0x02, 0, 0 }); // level 4 (3.1.1), clean session, no keep-alive
            body.AddRange(EncodeString(authentication.DeviceId));
            // The CONNECT sends the device id as client id and no user name, whereas the SDK's
            // MQTT transport also sends a user name built from the hub and the device.
            await WritePacketAsync(0x10, body).ConfigureAwait(false);
            byte[] connack = await ReadPacketAsync(0x20).ConfigureAwait(false);
            if (connack[1] != 0) throw new IOException("The hub refused the connection (CONNACK return code " + connack[1] + ").");
        }

        public async Task SendEventAsync(Message message)
        {
            var properties = message.Properties.ToList();
            properties.Add(new KeyValuePair<string, string>("$.ct", message.ContentType));
            properties.Add(new KeyValuePair<string, string>("$.ce", message.ContentEncoding));
            string topic = "devices/" + authentication.DeviceId + "/messages/events/" + string.Join("&", properties
                .Where(property => property.Value != null)
                .Select(property => System.Uri.EscapeDataString(property.Key) + "=" + System.Uri.EscapeDataString(property.Value)));
            await streamLock.WaitAsync().ConfigureAwait(false);
            try
            {
                packetId = (ushort)(packetId % ushort.MaxValue + 1);
                var body = new List<byte>(EncodeString(topic)) { (byte)(packetId >> 8), (byte)packetId };
                body.AddRange(message.Bytes);
                await WritePacketAsync(0x32, body).ConfigureAwait(false); // PUBLISH, QoS 1
                byte[] puback;
                do puback = await ReadPacketAsync(0x40).ConfigureAwait(false);
                while ((puback[0] << 8 | puback[1]) != packetId);
            }
            finally
            {
                streamLock.Release();
            }
        }

        public async Task CloseAsync()
        {
            await streamLock.WaitAsync().ConfigureAwait(false);
            try
            {
                await WritePacketAsync(0xE0, new List<byte>()).ConfigureAwait(false);
            }
            finally
            {
                stream.Dispose();
                tcpClient.Close();
                streamLock.Release();
            }
        }

        private static byte[] EncodeString(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return new[] { (byte)(bytes.Length >> 8), (byte)bytes.Length }.Concat(bytes).ToArray();
        }

        private async Task WritePacketAsync(byte header, List<byte> body)
        {
            var packet = new List<byte> { header };
            int length = body.Count;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                packet.Add(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            packet.AddRange(body);
            await stream.WriteAsync(packet.ToArray(), 0, packet.Count).ConfigureAwait(false);
            await stream.FlushAsync().ConfigureAwait(false);
        }

        // Reads one packet and returns its body; it must be of the expected type.
        private async Task<byte[]> ReadPacketAsync(byte expectedType)
        {
            byte header = (await ReadBytesAsync(1).ConfigureAwait(false))[0];
            int length = 0, multiplier = 1;
            byte digit;
            do
            {
                digit = (await ReadBytesAsync(1).ConfigureAwait(false))[0];
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);
            byte[] body = await ReadBytesAsync(length).ConfigureAwait(false);
            if ((header & 0xF0) != expectedType) throw new IOException("Unexpected MQTT packet type " + (header >> 4) + " from the hub.");
            return body;
        }

        private async Task<byte[]> ReadBytesAsync(int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = await stream.ReadAsync(buffer, read, count - read).ConfigureAwait(false);
                if (n == 0) throw new IOException("The hub closed the connection.");
                read += n;
            }
            return buffer;
        }
    }
}
