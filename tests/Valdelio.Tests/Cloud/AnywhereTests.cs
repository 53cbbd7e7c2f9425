/*
 * Runs the upload task against a local hub on a free loopback port and checks what the hub
 * recorded. The base stores enabled settings whose scope and group key match the ones the hub is
 * started with. It then builds the service and task and calls Work on a 2 s rhythm until a
 * condition holds. One test expects exactly one registration and one inventory message. The other
 * starts no hub and expects status 4 with nothing uploaded.
 */
using System.Security.Cryptography;
using System.Text.Json;
using Valdelio.Anywhere;
using Valdelio.Models;
using Valdelio.Services;
using Xunit;

namespace Valdelio.Tests.Cloud;

/// <summary>
/// Cloud upload: AnywhereTask as AnywhereService joins it, with the SDK stand-in talking to the hub
/// stand-in (stubs/CloudHub) on a free loopback port. Work is called as the service calls it, every
/// 2 s; the task's own start delay (60 s) comes first.
/// </summary>
public abstract class AnywhereTestsBase : IDisposable
{
    protected const string Scope = "0neTEST";
    protected const string Serial = "VT-0001";
    /// <summary>
    /// A fresh random 32-byte key for each test instance, base64-encoded; the device settings and
    /// the hub share it, so no two tests run on the same key.
    /// </summary>
    protected readonly string GroupKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
    protected readonly int HubPort = CloudServices.FreePort();
    protected readonly CloudServices _services;

    protected AnywhereTestsBase()
    {
        // Provisioning points at the same loopback address and port as the hub, so both
        // registration and messages reach the one hub.
        _services = new CloudServices(new()
        {
            ["Anywhere:ProvisioningEndpoint"] = "127.0.0.1",
            ["Anywhere:ProvisioningPort"] = HubPort.ToString()
        });
    }

    public void Dispose() => _services.Dispose();

    protected async Task<AnywhereTask> EnabledTask()
    {
        await _services.Settings(new SettingsModel
        {
            Anywhere = new AnywhereSettingsModel { Hub = "127.0.0.1", Scope = Scope, Key = GroupKey, Enabled = 1 },
            Feature = new FeatureSettingsModel { SerialNumber = Serial }
        });
        var service = new AnywhereService(_services.ScopeFactory, _services.Config, _services.Mapper, _services.Repository);
        var task = new AnywhereTask(service);
        task.Initialize(CancellationToken.None);
        return task;
    }

    /// <summary>Calls Work every 2 s until done() or 100 s.</summary>
    protected static async Task WorkUntil(AnywhereTask task, Func<bool> done)
    {
        var deadline = DateTime.UtcNow.AddSeconds(100);
        // done() is checked before each pass. At the deadline the loop just stops without failing,
        // so a timeout shows up only in the asserts that follow. At 2 s a pass, 100 s allows about
        // 50 Work calls, which is enough to get past the 60 s start delay.
        while (!done() && DateTime.UtcNow < deadline)
        {
            await task.Work();
            await Task.Delay(2000);
        }
    }
}

public class AnywhereTests : AnywhereTestsBase
{
    [Fact]
    public async Task Upload_RegistersAndSendsTheInventoryToTheHub()
    {
        await using var hub = new CloudHub.Hub(HubPort, Scope, GroupKey);
        await hub.StartAsync();
        var task = await EnabledTask();

        // Body may be null on some records, so ?. with == true counts those records as not
        // matching instead of throwing.
        await WorkUntil(task, () => hub.Records.Any(r => r.Body?.Contains("tanksInventory") == true));

        // Assert.Single fails on zero matches or on several, so a repeated registration or a
        // second inventory message also fails the test.
        var registration = Assert.Single(hub.Records, r => r.Kind == "registration");
        Assert.Equal(Serial, registration.DeviceId);
        // && tests Kind first, so records of other kinds are never dereferenced through Body.
        var inventory = Assert.Single(hub.Records, r => r.Kind == "message" && r.Body.Contains("tanksInventory"));
        Assert.Equal("application/json", inventory.Properties["$.ct"]);
        Assert.Equal($"devices/{Serial}/messages", inventory.Properties["$.mqtt.topic"]);
        using var body = JsonDocument.Parse(inventory.Body);
        Assert.Equal(Serial, body.RootElement.GetProperty("deviceId").GetString());
        Assert.Equal("tanksInventory", body.RootElement.GetProperty("messageType").GetString());
        // the start snapshot: site setup, tank setup, alarms and deliveries go with it
        Assert.Equal(5, hub.Records.Count(r => r.Kind == "message"));
        Assert.Equal(1, task.GetDiagnostic().Inventory.Uploaded);
    }
}

public class AnywhereNoHubTests : AnywhereTestsBase
{
    [Fact]
    public async Task Upload_HubUnreachable_StaysDisconnectedWithTheInventoryWaiting()
    {
        var task = await EnabledTask();

        await WorkUntil(task, () => task.GetDiagnostic().Status == 4);

        Assert.Equal(4u, task.GetDiagnostic().Status);
        Assert.Equal(0, task.GetDiagnostic().Inventory.Uploaded);
    }
}
