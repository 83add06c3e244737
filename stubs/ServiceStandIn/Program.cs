// Stand-in for the provisioning service, the user-link service and the IoT hub, on this machine only.
// HTTP on localhost:5080: device types, enrolments per environment, provisioning with a certificate from its own CA,
// deletion and user linking, each reading the claims of the program's encrypted token with privateKey.pem.
// Hub: an MQTT broker with TLS on localhost:8883 that takes devices whose certificate its CA signed and whose
// client id is the certificate's CN, and prints each message it receives.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.WebUtilities;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;

var privateKey = RSA.Create();
privateKey.ImportFromPem(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "privateKey.pem")));
var enrolments = new ConcurrentDictionary<(string Environment, string DeviceId), Dictionary<string, string>>();
var deviceTypes = new[] { new { Id = "revostissueprocessor", Value = "Tissue Processor" }, new { Id = "revosstainer", Value = "Stainer" } };

var caRequest = new CertificateRequest("CN=Service stand-in CA", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
caRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
var ca = caRequest.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));

X509Certificate2 Issue(string commonName)
{
    var key = RSA.Create(2048);
    var request = new CertificateRequest("CN=" + commonName, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    return request.Create(ca, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1), RandomNumberGenerator.GetBytes(16)).CopyWithPrivateKey(key);
}

bool IssuedByCa(X509Certificate certificate)
{
    using var chain = new X509Chain();
    chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
    chain.ChainPolicy.CustomTrustStore.Add(ca);
    chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
    return certificate != null && chain.Build(new X509Certificate2(certificate));
}

// The random AES key comes RSA-OAEP encrypted; the token is the IV followed by the AES-CBC cipher text of the JWT.
Dictionary<string, string> ReadClaims(string encryptedToken, string encryptedRandomKey)
{
    using var aes = Aes.Create();
    aes.Key = Convert.FromBase64String(Encoding.UTF8.GetString(privateKey.Decrypt(Convert.FromBase64String(encryptedRandomKey), RSAEncryptionPadding.OaepSHA1)));
    byte[] token = Convert.FromBase64String(encryptedToken);
    string jwt = Encoding.UTF8.GetString(aes.DecryptCbc(token[16..], token[..16]));
    var claims = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(WebEncoders.Base64UrlDecode(jwt.Split('.')[1]));
    return claims.ToDictionary(claim => claim.Key, claim => claim.Value.ToString());
}

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls("http://localhost:5080");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

app.MapGet("/api/Bootstrap/getDeviceTypes", () => deviceTypes);

app.MapGet("/api/Bootstrap/getEnrolledDevices", (string environment) =>
    enrolments.Keys.Where(key => key.Environment == environment).Select(key => key.DeviceId));

app.MapPost("/api/Bootstrap/provisionDevice", (string environment, JwtInfo jwtInfo) =>
{
    var claims = ReadClaims(jwtInfo.EncryptedToken, jwtInfo.EncryptedRandomKey);
    string deviceId = claims["deviceId"];
    if (!enrolments.TryAdd((environment, deviceId), claims)) return Results.Ok(new { Assigned = false });
    Console.WriteLine($"[provisioning] enrolled {deviceId} in environment {environment}: {string.Join(", ", claims.Select(claim => claim.Key + "=" + claim.Value))}");
    var certificate = Issue(deviceId);
    string password = Convert.ToBase64String(RandomNumberGenerator.GetBytes(18));
    return Results.Ok(new
    {
        Assigned = true,
        AssignedIoTHubName = "localhost",
        PfxFile = Convert.ToBase64String(certificate.Export(X509ContentType.Pfx, password)),
        SecureString = password,
        CertificateExpiryDate = new DateTimeOffset(certificate.NotAfter)
    });
});

app.MapPost("/api/Bootstrap/deleteDevice", (string environment, JwtInfo jwtInfo) =>
{
    string deviceId = ReadClaims(jwtInfo.EncryptedToken, jwtInfo.EncryptedRandomKey)["deviceId"];
    Console.WriteLine($"[provisioning] delete {deviceId} in environment {environment}");
    return enrolments.TryRemove((environment, deviceId), out _) ? $"Device {deviceId} deleted." : $"Device {deviceId} is not enrolled.";
});

app.MapPost("/api/LinkUserDevice", (HttpRequest request, string environment) =>
{
    string token = request.Headers.Authorization.ToString().Split(' ').Last();
    var claims = ReadClaims(token, request.Headers["encryptedRandomKey"]);
    Console.WriteLine($"[user-link] {claims["username"]} to {claims["deviceId"]} in environment {environment}");
    return enrolments.ContainsKey((environment, claims["deviceId"]))
        ? $"User {claims["username"]} linked to device {claims["deviceId"]} ({claims["deviceType"]})."
        : $"Device {claims["deviceId"]} is unknown.";
});

var hub = new MqttServerFactory().CreateMqttServer(new MqttServerOptionsBuilder()
    .WithoutDefaultEndpoint()
    .WithEncryptedEndpoint()
    .WithEncryptedEndpointPort(8883)
    .WithEncryptedEndpointBoundIPAddress(IPAddress.Loopback)
    .WithEncryptedEndpointBoundIPV6Address(IPAddress.IPv6Loopback)
    .WithEncryptionCertificate(Issue("localhost"))
    .WithClientCertificate((sender, certificate, chain, errors) => IssuedByCa(certificate), false)
    .Build());
hub.ValidatingConnectionAsync += e =>
{
    if (e.ClientId != e.ClientCertificate?.GetNameInfo(X509NameType.SimpleName, false)) e.ReasonCode = MqttConnectReasonCode.ClientIdentifierNotValid;
    Console.WriteLine($"[hub] {e.ClientId} connects: {e.ReasonCode}");
    return Task.CompletedTask;
};
hub.InterceptingPublishAsync += e =>
{
    string topic = e.ApplicationMessage.Topic;
    string properties = topic.Substring(topic.IndexOf("/messages/events/") + "/messages/events/".Length);
    Console.WriteLine($"[hub] message from {e.ClientId}; properties {string.Join(", ", properties.Split('&').Select(Uri.UnescapeDataString))}; payload {e.ApplicationMessage.ConvertPayloadToString().ReplaceLineEndings(" ")}");
    return Task.CompletedTask;
};

await hub.StartAsync();
await app.StartAsync();
Console.WriteLine("Service stand-in ready: http://localhost:5080, hub on localhost:8883");
await app.WaitForShutdownAsync();

record JwtInfo(string EncryptedToken, string EncryptedRandomKey);
