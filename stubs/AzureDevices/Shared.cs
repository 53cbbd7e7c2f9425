// Stand-in for the cloud IoT client SDK (Microsoft.Azure.Devices.Shared): the security provider and
// transport choice that the provisioning call takes. Only what src/Anywhere/AnywhereTask.cs calls.
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.Azure.Devices.Shared
{
    public abstract class SecurityProvider
    {
        public abstract string GetRegistrationID();
    }

    /// <summary>
    /// A device that proves itself with a symmetric key (Base64) bound to its registration id.
    /// </summary>
    public class SecurityProviderSymmetricKey : SecurityProvider
    {
        private readonly string _registrationId;
        private readonly string _primaryKey;
        private readonly string _secondaryKey;

        public SecurityProviderSymmetricKey(string registrationId, string primaryKey, string secondaryKey)
        {
            _registrationId = registrationId;
            _primaryKey = primaryKey;
            _secondaryKey = secondaryKey;
        }

        public override string GetRegistrationID() => _registrationId;

        public string GetPrimaryKey() => _primaryKey;

        public string GetSecondaryKey() => _secondaryKey;
    }

    public enum TransportFallbackType
    {
        TcpWithWebSocketFallback,
        WebSocketOnly,
        TcpOnly
    }

    /// <summary>
    /// Shared access signature: "SharedAccessSignature sr={resource}&amp;sig={HMAC-SHA256 of
    /// resource\nexpiry with the Base64 key}&amp;se={expiry}[&amp;skn={keyName}]".
    /// </summary>
    internal static class SharedAccessSignature
    {
        public static string Build(string resource, string base64Key, string keyName, TimeSpan lifetime)
        {
            string expiry = DateTimeOffset.UtcNow.Add(lifetime).ToUnixTimeSeconds().ToString();
            string encodedResource = Uri.EscapeDataString(resource);

            using var hmac = new HMACSHA256(Convert.FromBase64String(base64Key));
            string signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(encodedResource + "\n" + expiry)));

            string token = $"SharedAccessSignature sr={encodedResource}&sig={Uri.EscapeDataString(signature)}&se={expiry}";
            if (!string.IsNullOrEmpty(keyName))
                token += $"&skn={keyName}";
            return token;
        }
    }

    /// <summary>
    /// "host" or "host:port" (the hub stand-in names itself with its port); MQTT over TLS is 8883.
    /// </summary>
    internal static class Endpoint
    {
        public const int MqttPort = 8883;

        public static (string host, int port) Parse(string hostName, int defaultPort)
        {
            int colon = hostName.LastIndexOf(':');
            if (colon > 0 && int.TryParse(hostName.Substring(colon + 1), out int port))
                return (hostName.Substring(0, colon), port);
            return (hostName, defaultPort);
        }
    }
}
