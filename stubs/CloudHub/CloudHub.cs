// Stand-in for the cloud hub and its device provisioning service, which the program's cloud upload
// (src/Anywhere) reaches through the SDK stand-in in stubs/AzureDevices. One MQTT broker on loopback
// plays both: it registers devices of one enrollment group (scope + group key, each device key
// derived from the group key and the registration id), accepts telemetry only from registered
// devices whose SAS token verifies, and records every registration and message as one JSON line.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using MQTTnet;
using MQTTnet.Protocol;
using MQTTnet.Server;

namespace CloudHub
{
    public class HubRecord
    {
        public string Kind { get; set; }            // "registration" or "message"
        public DateTime Time { get; set; }
        public string DeviceId { get; set; }
        public string Scope { get; set; }
        public string AssignedHub { get; set; }
        public string Topic { get; set; }
        public Dictionary<string, string> Properties { get; set; }
        public string Body { get; set; }
    }

    public class Hub : IAsyncDisposable
    {
        private readonly int _port;
        private readonly string _scope;
        private readonly byte[] _groupKey;
        private readonly string _hubName;
        private readonly string _recordFile;
        private readonly ConcurrentDictionary<string, bool> _registered = new();
        private readonly object _fileLock = new();
        private MqttServer _server;
        private const string SenderId = "$hub";
        private static readonly JsonSerializerOptions RecordJson = new()
        {
            DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public ConcurrentQueue<HubRecord> Records { get; } = new();

        /// <param name="hubName">what registration assigns as hub host; default 127.0.0.1:{port}</param>
        public Hub(int port, string scope, string groupKeyBase64, string hubName = null, string recordFile = null)
        {
            _port = port;
            _scope = scope;
            _groupKey = Convert.FromBase64String(groupKeyBase64);
            _hubName = hubName ?? $"127.0.0.1:{port}";
            _recordFile = recordFile;
        }

        public async Task StartAsync()
        {
            var factory = new MqttServerFactory();
            var options = factory.CreateServerOptionsBuilder()
                .WithDefaultEndpoint()
                .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback)
                .WithDefaultEndpointBoundIPV6Address(IPAddress.IPv6Loopback)
                .WithDefaultEndpointPort(_port)
                .Build();
            _server = factory.CreateMqttServer(options);
            _server.ValidatingConnectionAsync += ValidateConnection;
            _server.InterceptingPublishAsync += InterceptPublish;
            await _server.StartAsync();
        }

        public async ValueTask DisposeAsync()
        {
            if (_server != null)
            {
                await _server.StopAsync();
                _server.Dispose();
            }
        }

        private string DeviceKey(string registrationId)
        {
            using var hmac = new HMACSHA256(_groupKey);
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(registrationId)));
        }

        /// <summary>
        /// Checks "SharedAccessSignature sr=..&amp;sig=..&amp;se=.." against the resource and key.
        /// </summary>
        private static bool SignatureValid(string token, string resource, string base64Key)
        {
            const string prefix = "SharedAccessSignature ";
            if (token == null || !token.StartsWith(prefix))
                return false;
            var fields = token.Substring(prefix.Length).Split('&')
                .Select(f => f.Split('=', 2)).Where(f => f.Length == 2)
                .ToDictionary(f => f[0], f => Uri.UnescapeDataString(f[1]));
            if (!fields.TryGetValue("sr", out var sr) || !fields.TryGetValue("sig", out var sig) || !fields.TryGetValue("se", out var se))
                return false;
            if (sr != resource || !long.TryParse(se, out long expiry) || expiry < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                return false;
            using var hmac = new HMACSHA256(Convert.FromBase64String(base64Key));
            string expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(Uri.EscapeDataString(sr) + "\n" + se)));
            return CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(expected), Encoding.ASCII.GetBytes(sig));
        }

        private Task ValidateConnection(ValidatingConnectionEventArgs e)
        {
            string user = e.UserName ?? "";
            bool ok;
            if (user == $"{_scope}/registrations/{e.ClientId}")
                ok = SignatureValid(e.Password, user, DeviceKey(e.ClientId));                     // provisioning
            else if (user == $"{_hubName}/{e.ClientId}")
                ok = _registered.ContainsKey(e.ClientId)                                           // hub
                    && SignatureValid(e.Password, $"{_hubName}/devices/{e.ClientId}", DeviceKey(e.ClientId));
            else
                ok = false;

            if (!ok)
            {
                e.ReasonCode = MqttConnectReasonCode.NotAuthorized;
                Console.WriteLine($"refused {e.ClientId} ({user})");
            }
            return Task.CompletedTask;
        }

        private async Task InterceptPublish(InterceptingPublishEventArgs e)
        {
            string topic = e.ApplicationMessage.Topic;
            if (e.ClientId == SenderId && topic.StartsWith("$dps/registrations/res/"))
            {
                // the hub's own answer to a registration, on its way to the device
            }
            else if (topic.StartsWith("$dps/registrations/PUT/iotdps-register/"))
            {
                string requestId = topic.Substring(topic.IndexOf("$rid=") + 5);
                _registered[e.ClientId] = true;
                Record(new HubRecord { Kind = "registration", DeviceId = e.ClientId, Scope = _scope, AssignedHub = _hubName, Topic = topic });

                string answer = JsonSerializer.Serialize(new
                {
                    status = "assigned",
                    registrationState = new { registrationId = e.ClientId, deviceId = e.ClientId, assignedHub = _hubName, status = "assigned" }
                });
                var message = new MqttApplicationMessageBuilder()
                    .WithTopic($"$dps/registrations/res/200/?$rid={requestId}")
                    .WithPayload(answer)
                    .Build();
                e.ProcessPublish = false;
                _ = _server.InjectApplicationMessage(new InjectedMqttApplicationMessage(message) { SenderClientId = SenderId });
            }
            else if (topic.StartsWith($"devices/{e.ClientId}/messages/events/"))
            {
                string bag = topic.Substring($"devices/{e.ClientId}/messages/events/".Length);
                var properties = bag.Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split('=', 2))
                    .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
                e.ProcessPublish = false;
                Record(new HubRecord { Kind = "message", DeviceId = e.ClientId, Topic = topic, Properties = properties, Body = e.ApplicationMessage.ConvertPayloadToString() });
            }
            else
            {
                e.ProcessPublish = false;
                e.Response.ReasonCode = MqttPubAckReasonCode.TopicNameInvalid;
                Console.WriteLine($"refused topic {topic} from {e.ClientId}");
            }
            await Task.CompletedTask;
        }

        private void Record(HubRecord record)
        {
            record.Time = DateTime.UtcNow;
            Records.Enqueue(record);
            string line = JsonSerializer.Serialize(record, RecordJson);
            Console.WriteLine(line);
            if (_recordFile != null)
            {
                lock (_fileLock)
                    File.AppendAllText(_recordFile, line + Environment.NewLine);
            }
        }
    }
}
