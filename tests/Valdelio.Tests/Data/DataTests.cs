using System.Collections;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.Dbsch;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Data;

[Collection(HostCollection.Name)]
public class DataTests
{
    private readonly ProgramHost _host;

    public DataTests(ProgramHost host)
    {
        _host = host;
    }

    // The start migrated a fresh data file and a fresh languages file; every
    // DbSet of both contexts can be written, read back and deleted.
    [Fact]
    public void Start_MigratesBothDatabases_EveryDbSetWritesAndReads()
    {
        using var scope = _host.Services.CreateScope();
        var data = scope.ServiceProvider.GetRequiredService<DataContext>();
        var languages = scope.ServiceProvider.GetRequiredService<LanguagesContext>();
        Assert.Empty(data.Database.GetPendingMigrations());
        Assert.Empty(languages.Database.GetPendingMigrations());

        RoundTripEveryDbSet(data);
        RoundTripEveryDbSet(languages);
    }

    private static void RoundTripEveryDbSet(DbContext context)
    {
        var saved = new Dictionary<Type, object>();
        foreach (var dbSet in context.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
        {
            var type = dbSet.PropertyType.GetGenericArguments()[0];
            var entity = Activator.CreateInstance(type);
            // tanks.probe_serial_label, probe_model_label and probe_velocity are NOT NULL; the
            // program writes "" and 0 there.
            foreach (var property in type.GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite && p.GetValue(entity) == null))
                property.SetValue(entity, "");
            if (entity is Tanks tank)
                tank.ProbeVelocity = 0;
            // the running program's line setup reads every stored line by its number
            if (entity is Llds lld)
                lld.LldNumber = 39;
            // Foreign keys point at rows written earlier in the loop (link tables come after both ends).
            foreach (var fk in context.Model.FindEntityType(type).GetForeignKeys().Where(k => saved.ContainsKey(k.PrincipalEntityType.ClrType)))
                fk.Properties[0].PropertyInfo.SetValue(entity, fk.PrincipalKey.Properties[0].PropertyInfo.GetValue(saved[fk.PrincipalEntityType.ClrType]));
            context.Add(entity);
            context.SaveChanges();
            saved[type] = entity;

            context.ChangeTracker.Clear();
            var rows = ((IEnumerable)dbSet.GetValue(context)).Cast<object>().ToList();
            Assert.True(rows.Count > 0, dbSet.Name);
            context.ChangeTracker.Clear();
        }
        foreach (var entity in saved.Values.Reverse())
            context.Remove(entity);
        context.SaveChanges();
    }

    // A fresh pair of files registered as Startup registers the contexts, migrated as at start.
    private sealed class FreshDatabases : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("valdelio-data-").FullName;
        private readonly ServiceProvider _services;
        private readonly IServiceScope _scope;
        public DataContext Data { get; }
        public LanguagesContext Languages { get; }

        public FreshDatabases()
        {
            var services = new ServiceCollection();
            services.AddDbContext<DataContext>(options => options.UseSqlite($"Data Source={_dir}/data.db"));
            services.AddDbContext<LanguagesContext>(options => options.UseSqlite($"Data Source={_dir}/lang.db"));
            _services = services.BuildServiceProvider();
            _scope = _services.CreateScope();
            Data = _scope.ServiceProvider.GetRequiredService<DataContext>();
            Languages = _scope.ServiceProvider.GetRequiredService<LanguagesContext>();
            Data.Database.Migrate();
            Languages.Database.Migrate();
        }

        public void Dispose()
        {
            _scope.Dispose();
            _services.Dispose();
            SqliteConnection.ClearAllPools();
            Directory.Delete(_dir, true);
        }
    }

    // Each migration is found once (a repeated attribute or a file left out would change this).
    [Fact]
    public void Migrations_EachIdOnce()
    {
        using var db = new FreshDatabases();
        Assert.Equal(83, db.Data.Database.GetAppliedMigrations().Distinct().Count());
        Assert.Equal(2, db.Languages.Database.GetAppliedMigrations().Count());
    }

    // Migrate() checks pending model changes where a snapshot exists: the snapshot must match the model.
    [Fact]
    public void PendingModelChanges_NoneWhereASnapshotExists()
    {
        using var db = new FreshDatabases();
        Assert.False(db.Languages.Database.HasPendingModelChanges());
        Assert.True(db.Data.GetService<IMigrationsAssembly>().ModelSnapshot == null || !db.Data.Database.HasPendingModelChanges());
    }

    // The link tables are keyed on both ids: a pair stands once, another contact is a new row.
    [Fact]
    public void LinkTables_CompositeKeys()
    {
        using var db = new FreshDatabases();
        var contact1 = new Contacts { Name = "a" };
        var contact2 = new Contacts { Name = "b" };
        var action = new ScheduledActions();
        db.Data.AddRange(contact1, contact2, action);
        db.Data.SaveChanges();
        long notification = db.Data.Notifications.First().Id;

        db.Data.AddRange(
            new NotificationsContacts { NotificationsId = notification, ContactsId = contact1.Id },
            new NotificationsContacts { NotificationsId = notification, ContactsId = contact2.Id },
            new ScheduledActionsContacts { ScheduledActionsId = action.Id, ContactsId = contact1.Id },
            new ScheduledActionsContacts { ScheduledActionsId = action.Id, ContactsId = contact2.Id });
        db.Data.SaveChanges();
        db.Data.ChangeTracker.Clear();

        Assert.Equal(2, db.Data.Notifications.Include(n => n.Contacts).Single(n => n.Id == notification).Contacts.Count);
        Assert.Equal(2, db.Data.ScheduledActions.Include(a => a.Contacts).ThenInclude(c => c.Contact).Single().Contacts.Count(c => c.Contact != null));

        db.Data.ChangeTracker.Clear();
        db.Data.Add(new NotificationsContacts { NotificationsId = notification, ContactsId = contact1.Id });
        Assert.Throws<DbUpdateException>(() => db.Data.SaveChanges());
        db.Data.ChangeTracker.Clear();
        db.Data.Add(new ScheduledActionsContacts { ScheduledActionsId = action.Id, ContactsId = contact1.Id });
        Assert.Throws<DbUpdateException>(() => db.Data.SaveChanges());
    }

    // The seeded roles are the numbers Users.UserRole names; English (id 0) has a password value.
    [Fact]
    public void Seeds_TechnicianIsInstaller_EnglishLanguageRow()
    {
        using var db = new FreshDatabases();
        Assert.Equal((long)Users.UserRole.Installer, db.Data.Users.Single(u => u.Username == "Technician").Role);

        var english = db.Languages.Languages.Single(l => l.Id == 0);
        Assert.Equal("en", english.Code);
        Assert.NotNull(english.Password);
    }
}
