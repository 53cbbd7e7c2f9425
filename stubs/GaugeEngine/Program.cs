// Stand-in for the local gauge engine, the device the program talks to on 127.0.0.1:3901 (see
// src/AtgNotification/AtgSocketClient.cs). The device is not rebuilt: this plain stand-in speaks the
// frame protocol (ASCII JSON frames ended by <EON>) so that the program runs without it.
// - answers every request with the frame the program waits for (74->75, 70->71, 214->215, 259->258,
//   250->251, 51->56, 248->249, 277->278, 295/296->297, 313->314, 325->326, 310->311, the rest {}),
// - keeps the controller data the program sets (253) and sends it back with its state's own fields
//   (278), pushes the modbus diagnostic of its state (340) when the program subscribes to it,
// - pushes tank (35), sensor (155) and line (289) data of its state every few seconds, each line
//   with its last pressure samples, and the minute frame (25) every minute,
// - keeps event buffers: a leak test start (69), a delivery or an alarm of its state file yields the
//   record the program reads (71), announced with 77; a line leak test start also yields its
//   status (298),
// - accepts POS clients on a local TCP port of its own and forwards each command as 333, writing
//   back the program's 334 answer.
// It makes no licence pass: a licence sent to it (99) changes nothing.
//
// Usage: dotnet run --project stubs/GaugeEngine -- <state.json> [--pos-port N] [--parent-pid N]
// (with --parent-pid it ends when that process has ended, so a test run leaves none behind)
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

class GaugeEngine
{
    const int EnginePort = 3901;
    const string Eon = "<EON>";

    readonly JsonObject state;
    readonly object writeLock = new object();
    readonly object stateLock = new object();
    Socket client;

    // event buffers: buffer type -> records by sequence id
    readonly Dictionary<uint, SortedDictionary<uint, JsonObject>> buffers = new();
    uint nextSequenceId = 1;
    // strapping tables the program sent (40), calibration state per tank (39)
    readonly Dictionary<uint, JsonArray> strapTables = new();
    readonly Dictionary<uint, uint> calibrationStatus = new();
    // probe commands posted (248), by token
    readonly Dictionary<string, JsonObject> probeCommands = new();
    // controller data the program set (253); pressure samples of each line, the last 64
    JsonObject controllerSetup;
    readonly Dictionary<uint, List<JsonNode>> lineSamples = new();
    readonly long startMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    readonly SemaphoreSlim posLock = new SemaphoreSlim(1, 1);
    TaskCompletionSource<string> posAnswer;

    GaugeEngine(JsonObject state)
    {
        this.state = state;
        foreach (var d in Array("Deliveries"))
        {
            AddDelivery(d.AsObject());
        }
        foreach (var a in Array("Alarms"))
        {
            AddAlarm(a.AsObject());
        }
    }

    static void Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: GaugeEngine <state.json> [--pos-port N] [--parent-pid N]");
            Environment.Exit(2);
        }
        var state = JsonNode.Parse(File.ReadAllText(args[0])).AsObject();
        for (int i = 1; i + 1 < args.Length; i++)
        {
            if (args[i] == "--pos-port")
            {
                state["PosPort"] = int.Parse(args[i + 1]);
            }
            if (args[i] == "--parent-pid")
            {
                var parent = System.Diagnostics.Process.GetProcessById(int.Parse(args[i + 1]));
                new Thread(() => { parent.WaitForExit(); Environment.Exit(0); }) { IsBackground = true }.Start();
            }
        }
        var engine = new GaugeEngine(state);
        engine.Run();
    }

    JsonArray Array(string name)
    {
        return state[name] as JsonArray ?? new JsonArray();
    }

    int Setting(string name, int defaultValue)
    {
        return state[name] is JsonValue v ? v.GetValue<int>() : defaultValue;
    }

    static long NowMs()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    static JsonObject Timer(long ms)
    {
        return new JsonObject { ["User"] = ms, ["System"] = ms };
    }

    void Run()
    {
        int posPort = Setting("PosPort", 0);
        if (posPort > 0)
        {
            var pos = new TcpListener(IPAddress.Loopback, posPort);
            pos.Start();
            new Thread(() => AcceptPos(pos)) { IsBackground = true }.Start();
        }
        new Thread(Push) { IsBackground = true }.Start();

        var listener = new TcpListener(IPAddress.Loopback, EnginePort);
        listener.Start();
        Console.WriteLine($"gauge engine listening on 127.0.0.1:{EnginePort}, POS port {posPort}");
        while (true)
        {
            Socket s = listener.AcceptSocket();
            Console.WriteLine("program connected");
            lock (writeLock)
            {
                client?.Close();
                client = s;
            }
            new Thread(() => Read(s)) { IsBackground = true }.Start();
            // announce the records already held, so the program reads them at once
            new Thread(() =>
            {
                Thread.Sleep(1000);
                lock (stateLock)
                {
                    foreach (var type in buffers.Keys.ToList())
                    {
                        Announce(type);
                    }
                }
            }) { IsBackground = true }.Start();
        }
    }

    void Send(uint id, JsonNode data, int dispatch = 1)
    {
        var frame = new JsonObject
        {
            ["Dispatch"] = dispatch,
            ["NotifierId"] = id,
            ["Date"] = DateTime.Now.ToString("o")
        };
        if (data != null)
        {
            frame["Data"] = data;
        }
        SendText(frame.ToJsonString());
    }

    void SendText(string json)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(json + Eon);
        lock (writeLock)
        {
            try
            {
                client?.Send(bytes);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }

    void Read(Socket s)
    {
        var buffer = new byte[16384];
        string received = "";
        try
        {
            while (true)
            {
                int n = s.Receive(buffer);
                if (n == 0)
                {
                    break;
                }
                received += Encoding.ASCII.GetString(buffer, 0, n);
                int sep;
                while ((sep = received.IndexOf(Eon)) > -1)
                {
                    string json = received.Substring(0, sep).Trim();
                    received = received.Substring(sep + Eon.Length);
                    if (json.Length == 0 || json == "{}")
                    {
                        continue;   // heartbeat
                    }
                    Handle(json);
                }
            }
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        Console.WriteLine("program disconnected");
    }

    void Handle(string json)
    {
        JsonObject frame;
        try
        {
            frame = JsonNode.Parse(json).AsObject();
        }
        catch (Exception)
        {
            Console.WriteLine("bad frame: " + json);
            SendText("{}");
            return;
        }
        uint id = frame["NotifierId"]?.GetValue<uint>() ?? 0;
        JsonNode data = frame["Data"];
        Console.WriteLine($"<- {id} {data?.ToJsonString()}");

        uint announce = 0;
        var push = new List<KeyValuePair<uint, JsonNode>>();
        lock (stateLock)
        {
            switch (id)
            {
                case 74:    // event list request
                    {
                        uint type = data["Type"].GetValue<uint>();
                        var list = new JsonArray();
                        if (buffers.TryGetValue(type, out var records))
                        {
                            foreach (var seq in records.Keys)
                            {
                                list.Add(seq);
                            }
                        }
                        Send(75, new JsonObject
                        {
                            ["Type"] = type,
                            ["ListTable"] = new JsonObject { ["NumberOfItems"] = list.Count, ["List"] = list }
                        }, 3);
                        return;
                    }
                case 70:    // event record request
                    {
                        uint type = data["Type"].GetValue<uint>();
                        uint seq = data["SequenceId"].GetValue<uint>();
                        if (buffers.TryGetValue(type, out var records) && records.TryGetValue(seq, out var record))
                        {
                            Send(71, record.DeepClone(), 3);
                            return;
                        }
                        break;
                    }
                case 214:   // tank shift data request
                    {
                        uint tankId = data["TankId"].GetValue<uint>();
                        uint shiftNo = data["ShiftNo"].GetValue<uint>();
                        Send(215, ShiftReport(tankId, shiftNo), 3);
                        return;
                    }
                case 259:   // discovery list request
                    {
                        uint server = data.GetValue<uint>();
                        var list = new JsonArray();
                        foreach (var d in Array("Devices"))
                        {
                            if ((d["DeviceServer"]?.GetValue<uint>() ?? 0) == server)
                            {
                                list.Add(d.DeepClone());
                            }
                        }
                        Send(258, new JsonObject { ["NumberOfItems"] = list.Count, ["Status"] = 0, ["DeviceServer"] = server, ["List"] = list }, 3);
                        return;
                    }
                case 250:   // dip switch state request
                    Send(251, Setting("DipSwitch", 0), 3);
                    return;
                case 40:    // strapping table of a tank
                    strapTables[data["TankId"].GetValue<uint>()] = data["Table"]?.DeepClone() as JsonArray ?? new JsonArray();
                    break;
                case 39:    // calibration start (RequestType > 0) or stop (0)
                    {
                        uint tankId = data["TankId"].GetValue<uint>();
                        calibrationStatus[tankId] = data["RequestType"].GetValue<uint>() > 0 ? 2u : 3u;
                        break;
                    }
                case 51:    // strapping table data request
                    {
                        uint tankId = data.GetValue<uint>();
                        var table = strapTables.TryGetValue(tankId, out var t) ? (JsonArray)t.DeepClone() : new JsonArray();
                        Send(56, new JsonObject
                        {
                            ["TankId"] = tankId,
                            ["CalibrationStatus"] = calibrationStatus.TryGetValue(tankId, out var cs) ? cs : 0u,
                            ["NumberOfNodes"] = table.Count,
                            ["Table"] = table
                        }, 3);
                        return;
                    }
                case 69:    // leak test start: tank (class 8) or line (class 81)
                    {
                        uint cls = data["Device"]["Type"].GetValue<uint>();
                        uint address = data["Device"]["Address"].GetValue<uint>();
                        if (cls == 8)
                        {
                            announce = AddTankLeakTest(address);
                        }
                        else if (cls == 81)
                        {
                            announce = AddLineLeakTest(address);
                            push.Add(new(298, LineLeakTestStatus(address)));
                        }
                        break;
                    }
                case 277:   // controller data request: known once the program has set it
                    if (controllerSetup != null)
                    {
                        Send(278, ControllerData(), 3);
                        return;
                    }
                    break;
                case 253:   // controller setup: kept, and the controller data goes to the program
                    controllerSetup = data.DeepClone().AsObject();
                    push.Add(new(278, ControllerData()));
                    break;
                case 33:    // subscription: the modbus diagnostic of the state on subscribing to it
                    if (data?.GetValue<uint>() == 340 && state["Diagnostic"] != null)
                    {
                        push.Add(new(340, state["Diagnostic"].DeepClone()));
                    }
                    break;
                case 295:   // line calibration start: running (14, CD_ACTIVE), first of its cycles
                    {
                        uint lineId = data["Id"].GetValue<uint>();
                        uint cycles = data["CyclesNumber"]?.GetValue<uint>() ?? 0;
                        Send(297, LineCalibrationStatus(lineId, 14, 1, cycles > 0 ? cycles : 12), 3);
                        return;
                    }
                case 296:   // line calibration stop
                    Send(297, LineCalibrationStatus(data.GetValue<uint>(), 0, 0, 0), 3);
                    return;
                case 313:   // SLD leak status request
                    Send(314, SldStatus(data["TankId"].GetValue<uint>()), 3);
                    return;
                case 325:   // SLD counters request
                    Send(326, SldCounters(data.GetValue<uint>()), 3);
                    return;
                case 310:   // offline process request: the request with the state's offline status over it
                    {
                        var offline = data.DeepClone().AsObject();
                        foreach (var field in state["Offline"] as JsonObject ?? new JsonObject())
                        {
                            offline[field.Key] = field.Value?.DeepClone();
                        }
                        Send(311, offline, 3);
                        return;
                    }
                case 248:   // probe special command: post, then get the answer by token
                    {
                        uint type = data["Type"]?.GetValue<uint>() ?? 0;
                        if (type == 0)
                        {
                            string token = Guid.NewGuid().ToString("N");
                            var cmd = new JsonObject
                            {
                                ["Address"] = data["Address"].GetValue<uint>(),
                                ["Command"] = data["Command"]?.GetValue<string>() ?? "",
                                ["CompleteCommand"] = data["Command"]?.GetValue<string>() ?? "",
                                ["Token"] = token,
                                ["Response"] = "",
                                ["CompleteStatus"] = 1,
                                ["CreatedOn"] = Timer(NowMs()),
                                ["ExecutedOn"] = Timer(0)
                            };
                            probeCommands[token] = cmd;
                            Send(249, cmd.DeepClone(), 3);
                            return;
                        }
                        string getToken = data["Token"]?.GetValue<string>() ?? "";
                        if (probeCommands.TryGetValue(getToken, out var posted))
                        {
                            posted["CompleteStatus"] = 0;
                            posted["ExecutedOn"] = Timer(NowMs());
                            posted["Response"] = "probe " + posted["Address"] + ": " + posted["Command"];
                            Send(249, posted.DeepClone(), 3);
                            return;
                        }
                        break;
                    }
                case 334:   // POS command response
                    posAnswer?.TrySetResult(data?["Command"]?.GetValue<string>() ?? "");
                    break;
            }
        }
        SendText("{}");
        foreach (var p in push)
        {
            Send(p.Key, p.Value);
        }
        if (announce != 0)
        {
            lock (stateLock)
            {
                Announce(announce);
            }
        }
    }

    void Announce(uint bufferType)
    {
        Send(77, new JsonObject { ["BufferType"] = bufferType, ["RecordType"] = 1 });
    }

    uint AddRecord(uint type, uint deviceClass, uint address, JsonObject recordData)
    {
        uint seq = nextSequenceId++;
        if (!buffers.ContainsKey(type))
        {
            buffers[type] = new SortedDictionary<uint, JsonObject>();
        }
        recordData["RecordNumber"] = seq;
        buffers[type][seq] = new JsonObject
        {
            ["Event"] = new JsonObject
            {
                ["Id"] = new JsonObject { ["Type"] = type, ["SequenceId"] = seq },
                ["Parameter"] = new JsonObject
                {
                    ["Time"] = NowMs(),
                    ["Info"] = 0,
                    ["DeviceAddress"] = new JsonObject { ["Type"] = deviceClass, ["Address"] = address }
                }
            },
            ["Data"] = recordData
        };
        Console.WriteLine($"record {seq} in buffer {type} for {deviceClass}/{address}");
        return type;
    }

    JsonObject TankData(uint tankId)
    {
        foreach (var t in Array("Tanks"))
        {
            if (t["Id"]?.GetValue<uint>() == tankId)
            {
                return t.AsObject();
            }
        }
        return new JsonObject();
    }

    double TankValue(uint tankId, string name)
    {
        return TankData(tankId)[name] is JsonValue v ? v.GetValue<double>() : 0.0;
    }

    // a timed leak test ends at once with "no leak" (result 0): the stand-in measures nothing
    uint AddTankLeakTest(uint tankId)
    {
        long now = NowMs();
        return AddRecord(3, 8, tankId, new JsonObject
        {
            ["Status"] = 2,
            ["RecordType"] = 0,
            ["TankId"] = tankId,
            ["GroupId"] = 0,
            ["StartTimeDate"] = Timer(now),
            ["EndTimeDate"] = Timer(now),
            ["StartFineProductLevel"] = TankValue(tankId, "FineProductLevel"),
            ["EndFineProductLevel"] = TankValue(tankId, "FineProductLevel"),
            ["StartWaterLevel"] = TankValue(tankId, "WaterLevel"),
            ["EndWaterLevel"] = TankValue(tankId, "WaterLevel"),
            ["StartGrossFineTankVolume"] = TankValue(tankId, "GrossProductVolume"),
            ["EndGrossFineTankVolume"] = TankValue(tankId, "GrossProductVolume"),
            ["StartNetFineTankVolume"] = TankValue(tankId, "NetProductVolume"),
            ["EndNetFineTankVolume"] = TankValue(tankId, "NetProductVolume"),
            ["StartAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["EndAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["LeakRate"] = 0.0,
            ["Result"] = 0
        });
    }

    // a line leak test ends at once as passed (result 2)
    uint AddLineLeakTest(uint lineId)
    {
        long now = NowMs();
        return AddRecord(8, 81, lineId, new JsonObject
        {
            ["Status"] = 2,
            ["Id"] = lineId,
            ["StartTimeDate"] = Timer(now),
            ["EndTimeDate"] = Timer(now),
            ["LeakRate"] = 0.0,
            ["Result"] = 2
        });
    }

    // the controller data (278): what the program set (253) with the state's Controller fields over
    // it; EngineType goes into the data's engine-type field, the one whose name ends in "Type"
    JsonObject ControllerData()
    {
        var data = (JsonObject)controllerSetup.DeepClone();
        foreach (var field in state["Controller"] as JsonObject ?? new JsonObject())
        {
            string name = field.Key == "EngineType" ? data.Select(f => f.Key).First(k => k.EndsWith("Type")) : field.Key;
            data[name] = field.Value?.DeepClone();
        }
        return data;
    }

    JsonObject LineData(uint lineId)
    {
        foreach (var l in Array("Lines"))
        {
            if (l["Id"]?.GetValue<uint>() == lineId)
            {
                return l.AsObject();
            }
        }
        return new JsonObject();
    }

    JsonArray LineSamples(uint lineId)
    {
        return new JsonArray(lineSamples.TryGetValue(lineId, out var samples) ? samples.Select(s => s.DeepClone()).ToArray() : System.Array.Empty<JsonNode>());
    }

    // a line's pressure sample now: the line's pressure of the state, timestamped in ms since the
    // start on the engine's clock of 300000000 ms; the last 64 are kept as its pressure sequence
    JsonObject AddLineSample(uint lineId)
    {
        var sample = new JsonObject
        {
            ["Timestamp"] = (NowMs() - startMs) % 300000000L,
            ["Value"] = LineData(lineId)["Pressure"]?["Value"]?.GetValue<double>() ?? 0.0,
            ["Measured"] = Timer(NowMs())
        };
        if (!lineSamples.TryGetValue(lineId, out var samples))
        {
            lineSamples[lineId] = samples = new List<JsonNode>();
        }
        samples.Add(sample);
        if (samples.Count > 64)
        {
            samples.RemoveAt(0);
        }
        return sample;
    }

    JsonObject LineCalibrationStatus(uint lineId, uint calibrationState, uint cycle, uint cycles)
    {
        var samples = LineSamples(lineId);
        return new JsonObject
        {
            ["Id"] = lineId,
            ["CurrentCycle"] = cycle,
            ["Cycles"] = cycles,
            ["SequenceDataSize"] = samples.Count,
            ["SequenceData"] = samples,
            ["State"] = calibrationState,
            ["CalibratedBeta"] = 0.0
        };
    }

    // the status of a line leak test that ended at once as passed (result 2), at the line's pressure
    JsonObject LineLeakTestStatus(uint lineId)
    {
        var samples = LineSamples(lineId);
        var sample = samples.Count > 0 ? samples[samples.Count - 1] : new JsonObject { ["Measured"] = Timer(NowMs()) };
        double pressure = LineData(lineId)["Pressure"]?["Value"]?.GetValue<double>() ?? 0.0;
        return new JsonObject
        {
            ["Id"] = lineId,
            ["CurrentCycle"] = 1,
            ["Cycles"] = 1,
            ["RunningPressure"] = pressure,
            ["ReferencePressure"] = pressure,
            ["LeakRate"] = 0.0,
            ["Result"] = 2,
            ["StartTimeDate"] = Timer(NowMs()),
            ["FirstSample"] = sample.DeepClone(),
            ["LastSample"] = sample.DeepClone()
        };
    }

    // the SLD status of a tank (314): its latest test (Sld of the state, without its counters)
    // over the tank's levels; no Sld: no result yet (status 0)
    JsonObject SldStatus(uint tankId)
    {
        var sld = TankData(tankId)["Sld"] as JsonObject;
        long now = NowMs();
        var status = new JsonObject
        {
            ["Status"] = sld != null ? 2 : 0,
            ["TankId"] = tankId,
            ["StartProductLevel"] = TankValue(tankId, "ProductLevel"),
            ["EndProductLevel"] = TankValue(tankId, "ProductLevel"),
            ["StartWaterLevel"] = TankValue(tankId, "WaterLevel"),
            ["EndWaterLevel"] = TankValue(tankId, "WaterLevel"),
            ["StartGrossTankVolume"] = TankValue(tankId, "GrossProductVolume"),
            ["EndGrossTankVolume"] = TankValue(tankId, "GrossProductVolume"),
            ["StartNetTankVolume"] = TankValue(tankId, "NetProductVolume"),
            ["EndNetTankVolume"] = TankValue(tankId, "NetProductVolume"),
            ["StartAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["EndAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["StartTimeDate"] = Timer(now - 1000L * (sld?["TotalTime"]?.GetValue<long>() ?? 0)),
            ["EndTimeDate"] = Timer(now)
        };
        foreach (var field in sld ?? new JsonObject())
        {
            if (field.Key != "Counters")
            {
                status[field.Key] = field.Value?.DeepClone();
            }
        }
        return status;
    }

    // the SLD counters of a tank (326): each counter of its Sld with the time MinutesAgo, in ms
    JsonObject SldCounters(uint tankId)
    {
        var list = new JsonArray();
        foreach (var c in TankData(tankId)["Sld"]?["Counters"] as JsonArray ?? new JsonArray())
        {
            list.Add(new JsonObject
            {
                ["Type"] = c["Type"].GetValue<uint>(),
                ["Value"] = c["Value"].GetValue<uint>(),
                ["Time"] = NowMs() - 60000L * (c["MinutesAgo"]?.GetValue<long>() ?? 0)
            });
        }
        return new JsonObject { ["NumberOfItems"] = list.Count, ["TankNumber"] = tankId, ["List"] = list };
    }

    // a delivery of the state file: the product volume rose by ProductVolume, ended MinutesAgo
    void AddDelivery(JsonObject d)
    {
        uint tankId = d["TankId"].GetValue<uint>();
        double volume = d["ProductVolume"]?.GetValue<double>() ?? 0.0;
        long end = NowMs() - 60000L * (d["MinutesAgo"]?.GetValue<long>() ?? 0);
        long start = end - 20 * 60000L;
        double endVolume = TankValue(tankId, "GrossProductVolume");
        double endLevel = TankValue(tankId, "ProductLevel");
        // the start level in proportion to the volume (the stand-in has no strapping table)
        double startLevel = endVolume > 0 ? endLevel * (endVolume - volume) / endVolume : 0.0;
        var tank = new JsonObject
        {
            ["TankId"] = tankId,
            ["ReallyStartTimeDate"] = Timer(start),
            ["StartProductLevel"] = startLevel,
            ["StartWaterLevel"] = TankValue(tankId, "WaterLevel"),
            ["StartAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["UnstableEndProductLevel"] = endLevel,
            ["UnstableEndWaterLevel"] = TankValue(tankId, "WaterLevel"),
            ["UnstableEndAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["StableEndProductLevel"] = endLevel,
            ["StableEndWaterLevel"] = TankValue(tankId, "WaterLevel"),
            ["StableEndAverageTemperature"] = TankValue(tankId, "AverageTemperature")
        };
        AddRecord(1, 8, tankId, new JsonObject
        {
            ["Status"] = 3,
            ["RecordType"] = 1,
            ["GroupId"] = 0,
            ["StartTimeDate"] = Timer(start),
            ["EndTimeDate"] = Timer(end),
            ["StartProductVolume"] = endVolume - volume,
            ["EndProductVolume"] = endVolume,
            ["ProductVolume"] = volume,
            ["NetProductVolume"] = volume,
            ["WeightedAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["WeightedStartAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["WeightedEndAverageTemperature"] = TankValue(tankId, "AverageTemperature"),
            ["Tank"] = new JsonArray { tank }
        });
    }

    // an alarm of the state file: event EventId on device DeviceType/Address, in State
    void AddAlarm(JsonObject a)
    {
        uint cls = a["DeviceType"].GetValue<uint>();
        uint address = a["Address"].GetValue<uint>();
        long begin = NowMs() - 60000;
        var device = new JsonObject { ["Type"] = cls, ["Address"] = address };
        AddRecord(2, cls, address, new JsonObject
        {
            ["Event"] = new JsonObject { ["m_Event"] = new JsonObject { ["Id"] = a["EventId"].GetValue<uint>(), ["Device"] = device }, ["m_Type"] = 0 },
            ["LogicalDevice"] = device.DeepClone(),
            ["State"] = a["State"]?.GetValue<uint>() ?? 3,
            ["Control"] = new JsonObject(),
            ["Overstep"] = 0.0,
            ["BeginTime"] = Timer(begin),
            ["EndTime"] = Timer(0)
        });
    }

    // the shift reports are the same for every request: shift n ended n * 8 hours before the start
    JsonObject ShiftReport(uint tankId, uint shiftNo)
    {
        long end = startMs - (startMs % 3600000) - shiftNo * 8 * 3600000L;
        double volume = TankValue(tankId, "GrossProductVolume");
        return new JsonObject
        {
            ["TankId"] = tankId,
            ["GroupId"] = 0,
            ["StartTimeDate"] = Timer(end - 8 * 3600000L),
            ["EndTimeDate"] = Timer(end),
            ["StartProductVolume"] = volume,
            ["EndProductVolume"] = volume,
            ["StartProductLevel"] = TankValue(tankId, "ProductLevel"),
            ["EndProductLevel"] = TankValue(tankId, "ProductLevel")
        };
    }

    void Push()
    {
        int pushMs = Setting("PushSeconds", 3) * 1000;
        int minuteMs = Setting("MinuteSeconds", 60) * 1000;
        long lastMinute = Environment.TickCount64;
        while (true)
        {
            Thread.Sleep(pushMs);
            if (client == null)
            {
                continue;
            }
            List<JsonNode> tanks, sensors, lines;
            lock (stateLock)
            {
                tanks = Array("Tanks").Select(t => t.DeepClone()).ToList();
                sensors = Array("Sensors").Select(t => t.DeepClone()).ToList();
                lines = Array("Lines").Select(t => t.DeepClone()).ToList();
                foreach (var l in lines)
                {
                    uint lineId = l["Id"].GetValue<uint>();
                    l["Pressure"] = AddLineSample(lineId);
                    l["PressureSequence"] = new JsonObject { ["Status"] = 0, ["Samples"] = LineSamples(lineId) };
                }
            }
            foreach (var t in tanks)
            {
                t.AsObject().Remove("Sld");
                t["Status"] ??= 0;
                Send(35, t);
            }
            foreach (var s in sensors)
            {
                Send(155, s);
            }
            foreach (var l in lines)
            {
                Send(289, l);
            }
            if (Environment.TickCount64 - lastMinute >= minuteMs)
            {
                lastMinute = Environment.TickCount64;
                Send(25, null);
            }
        }
    }

    void AcceptPos(TcpListener pos)
    {
        while (true)
        {
            TcpClient c = pos.AcceptTcpClient();
            new Thread(() => ServePos(c)) { IsBackground = true }.Start();
        }
    }

    // each line a POS client sends is one command; the program's answer goes back with CR LF
    void ServePos(TcpClient c)
    {
        using (c)
        {
            var stream = c.GetStream();
            var buffer = new byte[1024];
            string line = "";
            try
            {
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    line += Encoding.ASCII.GetString(buffer, 0, n);
                    int end;
                    while ((end = line.IndexOfAny(new[] { '\r', '\n' })) > -1)
                    {
                        string command = line.Substring(0, end);
                        line = line.Substring(end + 1);
                        if (command.Length == 0)
                        {
                            continue;
                        }
                        string answer = ForwardPos(command);
                        byte[] reply = Encoding.ASCII.GetBytes(answer + "\r\n");
                        stream.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (IOException)
            {
            }
        }
    }

    string ForwardPos(string command)
    {
        posLock.Wait();
        try
        {
            posAnswer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Send(333, new JsonObject { ["PosId"] = 1, ["CommandLen"] = command.Length, ["Command"] = command });
            return posAnswer.Task.Wait(10000) ? posAnswer.Task.Result : "";
        }
        finally
        {
            posLock.Release();
        }
    }
}
