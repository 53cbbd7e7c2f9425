// Stand-in for the cloud hub and its provisioning service (see CloudHub.cs).
// Usage: dotnet run --project stubs/CloudHub -- --port 8883 --scope SCOPE --group-key BASE64KEY
//        [--hub NAME] [--out FILE]
using CloudHub;

var opts = new Dictionary<string, string>();
for (int i = 0; i + 1 < args.Length; i += 2)
    opts[args[i].TrimStart('-')] = args[i + 1];

if (!opts.ContainsKey("scope") || !opts.ContainsKey("group-key"))
{
    Console.Error.WriteLine("usage: CloudHub --port 8883 --scope SCOPE --group-key BASE64KEY [--hub NAME] [--out FILE]");
    return 2;
}

int port = opts.TryGetValue("port", out var p) ? int.Parse(p) : 8883;
opts.TryGetValue("hub", out var hubName);
opts.TryGetValue("out", out var recordFile);
if (recordFile != null && Path.GetDirectoryName(Path.GetFullPath(recordFile)) is string dir)
    Directory.CreateDirectory(dir);

await using var hub = new Hub(port, opts["scope"], opts["group-key"], hubName, recordFile);
await hub.StartAsync();
Console.WriteLine($"cloud hub stand-in on 127.0.0.1:{port}, scope {opts["scope"]}, records to {recordFile ?? "stdout"}");

var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();
await stop.Task;
return 0;
