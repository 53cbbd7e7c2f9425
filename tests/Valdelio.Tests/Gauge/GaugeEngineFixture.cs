/*
 * Runs the gauge engine test process for one test class and lets tests watch what it received. The
 * constructor writes State to a temp file and picks a free loopback port for POS. It starts
 * GaugeEngine.dll with both values and this process's id, and collects every stdout and stderr
 * line into Output. It returns only after the engine prints its listening line. Received, Summary
 * and the static WaitFor poll that queue, and Dispose kills the process and deletes the file.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace Valdelio.Tests.Gauge;

/// <summary>
/// Starts the stand-in gauge engine (stubs/GaugeEngine, built beside the tests) on 127.0.0.1:3901
/// with a state file of its own and a free POS port, and keeps what it prints: one line per frame
/// it receives ("&lt;- id data"). Killed on dispose.
/// </summary>
public class GaugeEngineFixture : IDisposable
{
    /// <summary>
    /// The engine's state, read from the file, holds the values the tests compare against, such as
    /// tank 1's ProductLevel 1250.0, which the program shows as 12500.
    /// </summary>
    public const string State = """
    {
      "PushSeconds": 1,
      "MinuteSeconds": 2,
      "Controller": { "EngineType": 2, "SerialNumber": "0000004711" },
      "Tanks": [
        { "Id": 1, "ProductLevel": 1250.0, "FineProductLevel": 1250.0, "WaterLevel": 12.0, "AverageTemperature": 14.5,
          "GrossProductVolume": 21000.0, "NetProductVolume": 20890.0, "Ullage": 9000.0 },
        { "Id": 2, "ProductLevel": 800.0, "FineProductLevel": 800.0, "AverageTemperature": 15.2,
          "GrossProductVolume": 12500.0, "NetProductVolume": 12460.0, "Ullage": 17500.0,
          "Sld": { "Result": 0, "TotalTime": 86400, "Counters": [ { "Type": 0, "Value": 12, "MinutesAgo": 60 }, { "Type": 29, "Value": 3, "MinutesAgo": 1440 } ] } }
      ],
      "Sensors": [ { "Id": 1, "SensorStatus": 0 } ],
      "Lines": [ { "Id": 1, "Status": 0, "Pressure": { "Timestamp": 0, "Value": 25.0 }, "HookInputState": 0, "StpRelayState": 0 } ],
      "Devices": [ { "DeviceServer": 0, "DevType": 80, "Serial": 4711, "Type": 1, "Length": 300.0, "Capability": 1, "Model": "DMP", "Description": "probe 4711" } ],
      "Deliveries": [ { "TankId": 2, "ProductVolume": 3000.0, "MinutesAgo": 90 }, { "TankId": 1, "ProductVolume": 5000.0, "MinutesAgo": 30 } ],
      "Alarms": [ { "DeviceType": 8, "Address": 2, "EventId": 16, "State": 3 } ],
      "Offline": { "RecordsCount": 250, "CurrentRecordIdx": 40 }
    }
    """;

    public int PosPort { get; }
    /// <summary>
    /// Output-reading threads fill this queue while tests read it, hence the concurrent type; lines
    /// are never removed, so counts only grow.
    /// </summary>
    public ConcurrentQueue<string> Output { get; } = new();

    private readonly Process _process;
    private readonly string _stateFile;

    public GaugeEngineFixture()
    {
        _stateFile = Path.GetTempFileName();
        File.WriteAllText(_stateFile, State);
        PosPort = FreePort();

        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GaugeEngine.dll"));
        start.ArgumentList.Add(_stateFile);
        start.ArgumentList.Add("--pos-port");
        start.ArgumentList.Add(PosPort.ToString());
        start.ArgumentList.Add("--parent-pid");
        start.ArgumentList.Add(Environment.ProcessId.ToString());
        _process = Process.Start(start);
        // A null Data marks the end of a stream and is not queued; stderr lines join the same
        // queue as stdout lines.
        _process.OutputDataReceived += (_, e) => { if (e.Data != null) Output.Enqueue(e.Data); };
        _process.ErrorDataReceived += (_, e) => { if (e.Data != null) Output.Enqueue(e.Data); };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();

        // The process gets 30 seconds to print its listening line; otherwise everything collected
        // so far goes into the exception message.
        if (!WaitFor(() => Output.Any(l => l.StartsWith("gauge engine listening")), 30))
            throw new InvalidOperationException("gauge engine stand-in did not start: " + string.Join("\n", Output));
    }

    /// <summary>Frames of this id the stand-in received, as printed ("&lt;- id data").</summary>
    public List<string> Received(int notifierId)
    {
        // The space after the id keeps 33 from also matching lines of 333 or 330.
        return Output.Where(l => l.StartsWith($"<- {notifierId} ")).ToList();
    }

    /// <summary>How many frames of each id the stand-in received (for failure messages).</summary>
    public string Summary()
    {
        // The second word of each "<- id data" line is the id, so three frames of 37 and one of 40
        // give "37x3 40x1".
        return string.Join(" ", Output.Where(l => l.StartsWith("<- ")).Select(l => l.Split(' ')[1])
            .GroupBy(id => id).Select(g => g.Key + "x" + g.Count()));
    }

    public static bool WaitFor(Func<bool> condition, int seconds)
    {
        var watch = Stopwatch.StartNew();
        while (watch.Elapsed.TotalSeconds < seconds)
        {
            if (condition())
                return true;
            Thread.Sleep(200);
        }
        // A last check after time runs out means a condition met during the final sleep still
        // counts.
        return condition();
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Port 0 lets the system choose a free port, which is read back and released for the
        // engine to bind.
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        try
        {
            // HasExited and Kill can throw InvalidOperationException when the process is already
            // gone; that is caught so that the state file is still deleted.
            if (!_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit(5000);
            }
        }
        catch (InvalidOperationException)
        {
        }
        _process.Dispose();
        File.Delete(_stateFile);
    }
}
