using System;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.Extensions.Configuration;

#nullable disable

namespace Valdelio.Dbsch
{
    public partial class DataContext : DbContext
    {
        /// <summary>
        /// Read only in OnConfiguring, as the source of "ConnectionStrings:DataConnection".
        /// </summary>
        private readonly IConfiguration _config;
        /// <summary>
        /// Leaves _config null, so the context must be configured some other way before it is used.
        /// </summary>
        public DataContext()
        {
        }

        public DataContext(DbContextOptions<DataContext> options)
            : base(options)
        {
        }

        public DataContext(IConfiguration config, DbContextOptions<DataContext> options)
            : base(options)
        {
            // Only this constructor sets _config, and it rejects null so OnConfiguring can read
            // the connection string from configuration.
            _config = config
                   ?? throw new ArgumentNullException(nameof(config));
        }

        public virtual DbSet<Contacts> Contacts { get; set; }
        public virtual DbSet<Countries> Countries { get; set; }
        public virtual DbSet<Deliveries> Deliveries { get; set; }
        public virtual DbSet<Leakages> Leakages { get; set; }
        public virtual DbSet<Measurements> Measurements { get; set; }
        public virtual DbSet<Notifications> Notifications { get; set; }
        public virtual DbSet<NotificationsContacts> NotificationsContacts { get; set; }
        public virtual DbSet<Options> Options { get; set; }
        public virtual DbSet<ProductTypes> ProductTypes { get; set; }
        public virtual DbSet<Relays> Relays { get; set; }
        public virtual DbSet<Sales> Sales { get; set; }
        public virtual DbSet<Settings> Settings { get; set; }
        public virtual DbSet<StraptableDetails> StraptableDetails { get; set; }
        public virtual DbSet<Straptables> Straptables { get; set; }
        public virtual DbSet<TankAlarms> TankAlarms { get; set; }
        public virtual DbSet<TankGroups> TankGroups { get; set; }
        public virtual DbSet<Tanks> Tanks { get; set; }
        public virtual DbSet<Users> Users { get; set; }
        public virtual DbSet<FileRecords> FileRecords { get; set; }
        public virtual DbSet<Spoolers> Spoolers { get; set; }
        public virtual DbSet<Shifts> Shifts { get; set; }
        public virtual DbSet<HoseMaps> HoseMaps { get; set; }
        public virtual DbSet<Calibrations> Calibrations { get; set; }
        public virtual DbSet<HourlyReconciliations> HourlyReconciliations { get; set; }
        public virtual DbSet<DailyReconciliations> DailyReconciliations { get; set; }
        public virtual DbSet<Sensors> Sensors { get; set; }
        public virtual DbSet<SensorAlarms> SensorAlarms { get; set; }
        public virtual DbSet<Detections> Detections { get; set; }
        public virtual DbSet<ScheduledTests> ScheduledTests { get; set; }
        public virtual DbSet<Llds> Llds { get; set; }
        public virtual DbSet<LldLeakages> LldLeakages { get; set; }
        public virtual DbSet<LldAlarms> LldAlarms { get; set; }
        public virtual DbSet<LldShutdowns> LldShutdowns { get; set; }
        public virtual DbSet<ThermistorMeasurements> ThermistorMeasurements { get; set; }
        public virtual DbSet<SldLeakagesDetails> SldLeakagesDetails { get; set; }
        public virtual DbSet<SldCounters> SldCounters { get; set; }
        public virtual DbSet<SldLeakagesDiag> SldLeakagesDiag { get; set; }
        public virtual DbSet<RelaysSettings> RelaysSettings { get; set; }
        public virtual DbSet<ScheduledActions> ScheduledActions { get; set; }
        public virtual DbSet<ScheduledActionsContacts> ScheduledActionsContacts { get; set; }
        public virtual DbSet<RecirculationSensors> RecirculationSensors { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Options passed in from outside take precedence, so tests or hosts can swap the
            // provider or connection without touching configuration.
            if (!optionsBuilder.IsConfigured)
            {
                // Runs only when no options were supplied. With the parameterless constructor or
                // the options-only constructor _config is null, so reaching this line without
                // pre-configured options throws a NullReferenceException.
                optionsBuilder.UseSqlite(_config["ConnectionStrings:DataConnection"], options =>
                {
                    // Migration history goes to "__DataMigrationsHistory" rather than the default
                    // table name. Renaming it makes existing databases look unmigrated.
                    options.MigrationsHistoryTable("__DataMigrationsHistory", "Data");
                });
            }
        }

        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // Registers DontUseReturningClauseConvention for every entity type, so the change
            // applies model-wide rather than per table.
            configurationBuilder.Conventions.Add(_ => new DontUseReturningClauseConvention());
        }
    }
}
