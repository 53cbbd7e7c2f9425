/*
 * Runs requests and direct database and service calls against one shared running program from the
 * ProgramHost collection fixture. The checks cover migration and password encryption at start,
 * token login, role limits on password changes, the allow-list for role 8, and the settings and
 * tank repository. All tests share one database, so each test that adds users gives them a random
 * eight-character suffix to avoid name clashes. Helpers open their own DI scope for each call, so
 * every DataContext is new and reads what earlier steps saved.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Start;

/// <summary>
/// xUnit injects the same ProgramHost into every class of this collection and runs the collection's
/// tests one at a time.
/// </summary>
[Collection(HostCollection.Name)]
public class StartTests
{
    private readonly ProgramHost _host;

    public StartTests(ProgramHost host)
    {
        _host = host;
    }

    /// <summary>
    /// Stores the password the way the program stores it, through SecurityUtil.PasswordEncryptAes,
    /// so LoginAsync can log in with the plain one. The Id is read after SaveChanges, once the
    /// database has assigned it.
    /// </summary>
    private long AddUser(string username, long role, string password)
    {
        using var scope = _host.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<DataContext>();
        var user = new Users { Username = username, Password = SecurityUtil.PasswordEncryptAes(password), Role = role };
        db.Users.Add(user);
        db.SaveChanges();
        return user.Id;
    }

    private string StoredPassword(long id)
    {
        using var scope = _host.Services.CreateScope();
        // AsNoTracking reads the row as it is now stored, not a cached entity.
        return scope.ServiceProvider.GetRequiredService<DataContext>().Users.AsNoTracking().Single(u => u.Id == id).Password;
    }

    // The start migrates both databases, encrypts the stored passwords and listens.
    [Fact]
    public async Task Start_MigratesEncryptsAndListens()
    {
        Assert.False(_host.StopRequested);
        using (var scope = _host.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<DataContext>();
            Assert.Empty(db.Database.GetPendingMigrations());
            Assert.NotEmpty(db.Database.GetAppliedMigrations());
            Assert.Empty(scope.ServiceProvider.GetRequiredService<LanguagesContext>().Database.GetPendingMigrations());

            // The seeded user's stored password is not the plain one, and encrypting the plain
            // password with the stored value as second argument gives back that stored value.
            var seeded = db.Users.AsNoTracking().Single(u => u.Username == ProgramHost.UserName);
            Assert.NotEqual(ProgramHost.Password, seeded.Password);
            Assert.Equal(seeded.Password, SecurityUtil.PasswordEncryptAes(ProgramHost.Password, seeded.Password));
        }

        var response = await _host.Http.GetAsync("api/v1/Users");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }

    // Log in, then a [CustomAuthorizeApi] endpoint answers with the token and refuses without it.
    [Fact]
    public async Task Login_TokenOpensCustomAuthorizeApi()
    {
        string token = await _host.LoginAsync();
        Assert.False(string.IsNullOrEmpty(token));

        var withToken = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "api/v1/user", token));
        Assert.Equal(HttpStatusCode.OK, withToken.StatusCode);
        using var json = JsonDocument.Parse(await withToken.Content.ReadAsStringAsync());
        Assert.Equal(ProgramHost.UserName, json.RootElement.GetProperty("username").GetString());

        var withoutToken = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "api/v1/user", null));
        Assert.Equal(HttpStatusCode.Unauthorized, withoutToken.StatusCode);

        // A token with one extra character is refused just like a missing token.
        var badToken = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "api/v1/user", token + "x"));
        Assert.Equal(HttpStatusCode.Unauthorized, badToken.StatusCode);
    }

    [Theory]
    [InlineData(ProgramHost.UserName, "wrong-password")]
    [InlineData(ProgramHost.UserName, "")]
    [InlineData("NoSuchUser", ProgramHost.Password)]
    public async Task Login_WrongCredentials_AreRefused(string username, string password)
    {
        // A wrong password, an empty password and an unknown user all give 400, not 401 or 404.
        var response = await _host.Http.PostAsJsonAsync("Login", new { username, password });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
    }

    // Who may change whose password (UsersController role table).
    [Theory]
    [InlineData(2, 2, true)]
    [InlineData(2, 3, false)]
    [InlineData(3, 8, true)]
    [InlineData(3, 4, false)]
    [InlineData(4, 4, true)]
    [InlineData(1, 1, false)]
    public async Task ChangePassword_FollowsRoleLimits(long loggedRole, long targetRole, bool allowed)
    {
        // Each case makes two new users, one logging in with loggedRole and one target with
        // targetRole. For example, (3, 8, true) means a role-3 user may change a role-8 user's
        // password, and (3, 4, false) means it may not change a role-4 user's. (1, 1, false)
        // refuses role 1 even towards its own role.
        string suffix = Guid.NewGuid().ToString("N")[..8];
        AddUser("logged" + suffix, loggedRole, "pw-logged");
        long targetId = AddUser("target" + suffix, targetRole, "pw-target");
        string before = StoredPassword(targetId);

        string token = await _host.LoginAsync("logged" + suffix, "pw-logged");
        // The current password is left empty because the target is another user; only a change of
        // one's own password is checked against it.
        var body = new { current = "", id = targetId, new1 = "pw-new", new2 = "pw-new" };
        var response = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/change_password", token, body));

        if (allowed)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // LoginAsync gives a non-null token only when the login succeeds, so this proves the
            // new password was stored.
            Assert.NotNull(await _host.LoginAsync("target" + suffix, "pw-new"));
        }
        else
        {
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            // A refused change must leave the stored value exactly as it was.
            Assert.Equal(before, StoredPassword(targetId));
        }
    }

    [Fact]
    public async Task ChangePassword_OwnPasswordNeedsTheCurrentOne()
    {
        string name = "self" + Guid.NewGuid().ToString("N")[..8];
        long id = AddUser(name, 3, "pw-old");
        string token = await _host.LoginAsync(name, "pw-old");

        var wrong = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/change_password", token,
            new { current = "not-it", id, new1 = "pw-new", new2 = "pw-new" }));
        // A wrong current password gives 404, not the 400 of a refused role.
        Assert.Equal(HttpStatusCode.NotFound, wrong.StatusCode);

        var right = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/change_password", token,
            new { current = "pw-old", id, new1 = "pw-new", new2 = "pw-new" }));
        Assert.Equal(HttpStatusCode.OK, right.StatusCode);
        // After the change the old password no longer logs in.
        Assert.Null(await _host.LoginAsync(name, "pw-old"));
        Assert.NotNull(await _host.LoginAsync(name, "pw-new"));
    }

    // The weights-and-measures user (role 8) reaches only the endpoints of WnMAuthorizationTable.
    [Fact]
    public async Task WeightsAndMeasuresUser_IsHeldToTheAllowList()
    {
        string name = "wnm" + Guid.NewGuid().ToString("N")[..8];
        AddUser(name, 8, "pw-wnm");
        string token = await _host.LoginAsync(name, "pw-wnm");

        var user = await _host.Http.SendAsync(_host.Request(HttpMethod.Get, "api/v1/user", token));
        // Role 8 is refused with 403 even with a valid token, not with 401.
        Assert.Equal(HttpStatusCode.Forbidden, user.StatusCode);

        var strap = await _host.Http.SendAsync(_host.Request(HttpMethod.Post, "api/v1/tank_strap", token, new { }));
        // The empty body may fail in other ways; the test only needs proof that the request got
        // past authorization.
        Assert.NotEqual(HttpStatusCode.Forbidden, strap.StatusCode);
        Assert.NotEqual(HttpStatusCode.Unauthorized, strap.StatusCode);
    }

    [Fact]
    public async Task EncryptUserPasswords_TwiceLeavesPasswordsAsOnce()
    {
        string name = "plain" + Guid.NewGuid().ToString("N")[..8];
        long id;
        using (var scope = _host.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<DataContext>();
            // The password goes in plain, without SecurityUtil, so it looks like a row written
            // before encryption.
            var user = new Users { Username = name, Password = "plain-pw", Role = 2 };
            db.Users.Add(user);
            db.SaveChanges();
            id = user.Id;
        }

        // Each run has its own scope. The second run must leave the value from the first
        // unchanged, so an encrypted value is not encrypted again.
        using (var scope = _host.Services.CreateScope())
            scope.ServiceProvider.GetRequiredService<IUserService>().EncryptUserPasswords();
        string once = StoredPassword(id);
        using (var scope = _host.Services.CreateScope())
            scope.ServiceProvider.GetRequiredService<IUserService>().EncryptUserPasswords();

        Assert.NotEqual("plain-pw", once);
        Assert.Equal(once, StoredPassword(id));
        Assert.NotNull(await _host.LoginAsync(name, "plain-pw"));
    }

    // Settings are stored per section: a section left out keeps its rows; passwords are stored
    // encrypted and read back plain; a fresh database gives no null section or string.
    [Fact]
    public async Task Settings_StoreOnlyTheGivenSectionsAndEncryptPasswords()
    {
        // Only this test writes settings, so the first read shows what a database without stored
        // settings gives.
        var repository = _host.Services.GetRequiredService<IConfigurationRepository>();
        var fresh = await repository.GetSettingsAsync();
        Assert.NotNull(fresh.Anywhere.Hub);
        Assert.NotNull(fresh.DataRetention.Time);
        Assert.NotNull(fresh.System.License);

        await repository.SetSettingsAsync(new SettingsModel { Smtp = new SmtpSettingsModel { Server = "localhost", Password = "smtp-pw", Port = 25 } });
        // This call passes only the Site section; the Smtp values from the call before must
        // survive it.
        await repository.SetSettingsAsync(new SettingsModel { Site = new SiteSettingsModel { SiteName = "site", NumberOfTanks = 2 } });

        var settings = await repository.GetSettingsAsync();
        Assert.Equal("localhost", settings.Smtp.Server);
        Assert.Equal("smtp-pw", settings.Smtp.Password);
        Assert.Equal("site", settings.Site.SiteName);
        // Storing settings marks them as needing to be applied.
        Assert.True(settings.IsApplyNeeded);

        using var scope = _host.Services.CreateScope();
        var row = scope.ServiceProvider.GetRequiredService<DataContext>().Settings.AsNoTracking()
            .Single(s => s.Group == "SMTP" && s.Key == "Password");
        // The raw SMTP password row holds a value other than the plain text that GetSettingsAsync
        // returned.
        Assert.NotEqual("smtp-pw", row.ValueText);
    }

    // Tanks and leak detectors come with the names callers show (group, product, tank) and the
    // strapping table; a write shows after the matching Reload.
    [Fact]
    public async Task Repository_TanksAndLldsCarryTheirNamesAfterReload()
    {
        const long tankNumber = 31;
        var repository = _host.Services.GetRequiredService<IConfigurationRepository>();
        string product;
        using (var scope = _host.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<DataContext>();
            product = db.ProductTypes.Single(p => p.Key == 17).Name;
            // The strap table is saved together with the tank through its navigation property,
            // with one row: 100 mm gives 500 litres.
            var strap = new Straptables { Filename = "t31.csv", Details = new List<StraptableDetails> { new StraptableDetails { LevelMm = 100, VolumeLt = 500 } } };
            db.TankGroups.Add(new TankGroups { GroupNumber = 31, GroupDescription = "Group 31" });
            db.Tanks.Add(new Tanks { TankNumber = tankNumber, TankDescription = "Tank 31", Enabled = true, TankGroup = 31, ProductFamily = 17,
                ProbeSerialLabel = "", ProbeModelLabel = "", ProbeVelocity = 0, Straptable = strap });
            db.Llds.Add(new Llds { LldNumber = 32, TankNumber = tankNumber, LldDescription = "Line 31" });
            db.SaveChanges();
        }
        // The rows were written straight through DataContext, so the repository only returns them
        // after these reloads.
        repository.ReloadTanks();
        repository.ReloadLlds();

        var tank = await repository.GetTankAsync(tankNumber);
        Assert.Equal("Group 31", tank.GroupName);
        Assert.Equal(product, tank.ProductFamilyName);
        // The single strap row comes back with its 500 litres.
        Assert.Equal(500, Assert.Single(tank.Straptable.Details).VolumeLt);

        var lld = await repository.GetLldAsync(32);
        Assert.Equal("Tank 31", lld.TankDescription);
        // The line's product name comes from the tank it belongs to, since only the tank was given
        // product family 17.
        Assert.Equal(product, lld.ProductFamilyName);
    }
}
