/*
 * Maps the application's entity classes onto an SQLite database for Entity Framework Core. The
 * connection comes either from options passed in or, when none were configured, from the
 * ConnectionStrings:DataConnection configuration key. OnModelCreating first fixes the table names
 * and the column names that the naming rule would get wrong. It then walks every property of every
 * entity type and gives each one still lacking a column name the snake_case form built by
 * SnakeCase. An explicitly named property, such as TanksId as tank_id, keeps its name, and
 * everything else follows the rule.
 */
using System;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.Extensions.Configuration;

#nullable disable

namespace Valdelio.Dbsch
{
    public partial class DataContext : DbContext
    {
        /// <summary>
        /// Only the constructor that takes configuration sets this. OnConfiguring's fallback reads
        /// it, so a context whose options carry no provider needs that constructor.
        /// </summary>
        private readonly IConfiguration _config;
        /// <summary>
        /// Builds a context with default options, so the database provider is left to
        /// OnConfiguring.
        /// </summary>
        public DataContext()
        {
        }

        /// <summary>
        /// Used when the options already name a provider, in which case OnConfiguring changes
        /// nothing.
        /// </summary>
        public DataContext(DbContextOptions<DataContext> options)
            : base(options)
        {
        }

        public DataContext(IConfiguration config, DbContextOptions<DataContext> options)
            : base(options)
        {
            // A null configuration fails here, at construction, rather than later when
            // OnConfiguring reads the connection string.
            _config = config
                   ?? throw new ArgumentNullException(nameof(config));
        }

        /// <summary>
        /// Each set is virtual, so a subclass or a test double can replace it. EF Core also
        /// discovers entity types through these properties.
        /// </summary>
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
            // IsConfigured is true once the options passed to a constructor have set a provider.
            // Only otherwise is SQLite set up here from configuration.
            if (!optionsBuilder.IsConfigured)
            {
                // The colon-separated key reads DataConnection from the ConnectionStrings section
                // of the configuration.
                optionsBuilder.UseSqlite(_config["ConnectionStrings:DataConnection"], options =>
                {
                    // Migration history goes to __DataMigrationsHistory with schema Data instead
                    // of EF Core's default __EFMigrationsHistory.
                    options.MigrationsHistoryTable("__DataMigrationsHistory", "Data");
                });
            }
        }

        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // The factory ignores its argument and creates a new DontUseReturningClauseConvention.
            // Conventions added here join the default set that EF Core applies while building the
            // model.
            configurationBuilder.Conventions.Add(_ => new DontUseReturningClauseConvention());
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Tables and columns are the lower-case names the migrations create. Columns not named
            // here take the property name in snake_case (TankNumber -> tank_number).
            modelBuilder.Entity<Contacts>().ToTable("contacts");
            modelBuilder.Entity<Countries>().ToTable("countries");

            modelBuilder.Entity<Deliveries>(entity =>
            {
                entity.ToTable("deliveries");
                // These properties don't resemble their columns at all. SnakeCase would give
                // delivery_net_volume rather than final_delivered_volume_comp, so each one is
                // named here.
                entity.Property(e => e.DeliveryNetVolume).HasColumnName("final_delivered_volume_comp");
                entity.Property(e => e.DeliveryDensity).HasColumnName("final_delivered_density");
                entity.Property(e => e.DeliveryWeight).HasColumnName("final_delivered_weight");
                entity.Property(e => e.DeliveryTemperature).HasColumnName("final_delivered_temperature");
                // PumpSalesCompensated would otherwise become pump_sales_compensated, but the
                // column is abbreviated to comp.
                entity.Property(e => e.PumpSalesCompensated).HasColumnName("pump_sales_comp");
            });

            modelBuilder.Entity<Leakages>().ToTable("leakages");
            modelBuilder.Entity<Measurements>().ToTable("measurements");
            modelBuilder.Entity<Notifications>().ToTable("notifications");

            modelBuilder.Entity<NotificationsContacts>(entity =>
            {
                entity.ToTable("notifications_contacts");
                // The composite key makes the pair the row's identity, so a notification and
                // contact are linked at most once. Tracking the same pair twice in one context is
                // rejected by EF Core.
                entity.HasKey(e => new { e.NotificationsId, e.ContactsId });
                // Plural property names map to singular columns, where SnakeCase would give
                // notifications_id and contacts_id.
                entity.Property(e => e.NotificationsId).HasColumnName("notification_id");
                entity.Property(e => e.ContactsId).HasColumnName("contact_id");
            });

            modelBuilder.Entity<Options>().ToTable("options");
            modelBuilder.Entity<ProductTypes>().ToTable("product_types");

            modelBuilder.Entity<Relays>(entity =>
            {
                entity.ToTable("relays");
                // SnakeCase would produce tanks_id and llds_id, so both names are given
                // explicitly.
                entity.Property(e => e.TanksId).HasColumnName("tank_id");
                entity.Property(e => e.LldsId).HasColumnName("lld_id");
            });

            modelBuilder.Entity<Sales>().ToTable("sales");
            modelBuilder.Entity<Settings>().ToTable("settings");

            modelBuilder.Entity<StraptableDetails>(entity =>
            {
                entity.ToTable("straptable_details");
                entity.Property(e => e.StraptablesId).HasColumnName("straptable_id");
            });

            modelBuilder.Entity<Straptables>().ToTable("straptables");
            modelBuilder.Entity<TankAlarms>().ToTable("tank_alarms");
            modelBuilder.Entity<TankGroups>().ToTable("tank_groups");
            modelBuilder.Entity<Tanks>().ToTable("tanks");
            modelBuilder.Entity<Users>().ToTable("users");
            modelBuilder.Entity<FileRecords>().ToTable("file_records");
            modelBuilder.Entity<Spoolers>().ToTable("spoolers");

            modelBuilder.Entity<Shifts>(entity =>
            {
                entity.ToTable("shifts");
                // The rule would give final_delivery_volume, but the columns say delivered.
                entity.Property(e => e.FinalDeliveryVolume).HasColumnName("final_delivered_volume");
                entity.Property(e => e.FinalDeliveryVolumeComp).HasColumnName("final_delivered_volume_comp");
            });

            modelBuilder.Entity<HoseMaps>(entity =>
            {
                entity.ToTable("hose_maps");
                // SnakeCase puts no underscore before a digit, so TankNumber1 would become
                // tank_number1. The trailing _1 has to be given here, and the same holds for the
                // other numbered pairs.
                entity.Property(e => e.TankNumber1).HasColumnName("tank_number_1");
                entity.Property(e => e.TankNumber2).HasColumnName("tank_number_2");
                entity.Property(e => e.Offset1).HasColumnName("offset_1");
                entity.Property(e => e.Offset2).HasColumnName("offset_2");
                entity.Property(e => e.LineNumber1).HasColumnName("line_number_1");
                entity.Property(e => e.LineNumber2).HasColumnName("line_number_2");
            });

            modelBuilder.Entity<Calibrations>().ToTable("calibrations");
            modelBuilder.Entity<HourlyReconciliations>().ToTable("hourly_reconciliations");
            modelBuilder.Entity<DailyReconciliations>().ToTable("daily_reconciliations");
            modelBuilder.Entity<Sensors>().ToTable("sensors");
            modelBuilder.Entity<SensorAlarms>().ToTable("sensor_alarms");
            modelBuilder.Entity<Detections>().ToTable("detections");

            modelBuilder.Entity<ScheduledTests>(entity =>
            {
                entity.ToTable("scheduled_tests");
                // AddScheduledTests created these columns with their property names.
                entity.Property(e => e.DeviceType).HasColumnName("DeviceType");
                entity.Property(e => e.Number).HasColumnName("Number");
                entity.Property(e => e.Type).HasColumnName("Type");
                entity.Property(e => e.Time).HasColumnName("Time");
                entity.Property(e => e.Param1).HasColumnName("Param1");
                entity.Property(e => e.Param2).HasColumnName("Param2");
                entity.Property(e => e.Param3).HasColumnName("Param3");
                entity.Property(e => e.Param4).HasColumnName("Param4");
            });

            modelBuilder.Entity<Llds>(entity =>
            {
                entity.ToTable("llds");
                // A digit after a lower-case letter gets no underscore, so AutoLeakTestWarning01
                // would end in warning01 rather than warning_01.
                entity.Property(e => e.AutoLeakTestWarning01).HasColumnName("auto_leak_test_warning_01");
                entity.Property(e => e.AutoLeakTestWarning02).HasColumnName("auto_leak_test_warning_02");
                entity.Property(e => e.AutoLeakTestWarning30).HasColumnName("auto_leak_test_warning_30");
            });

            modelBuilder.Entity<LldLeakages>(entity =>
            {
                entity.ToTable("lld_leakages");
                // The columns are shorter than the properties: LeakRateThreshold would otherwise
                // map to leak_rate_threshold and LeakRate to leak_rate.
                entity.Property(e => e.UserLeakRateThreshold).HasColumnName("user_threshold");
                entity.Property(e => e.LeakRateThreshold).HasColumnName("threshold");
                entity.Property(e => e.LeakRate).HasColumnName("rate");
            });

            modelBuilder.Entity<LldAlarms>(entity =>
            {
                entity.ToTable("lld_alarms");
                entity.Property(e => e.UserLeakRateThreshold).HasColumnName("user_threshold");
                entity.Property(e => e.LeakRateThreshold).HasColumnName("threshold");
            });

            modelBuilder.Entity<LldShutdowns>(entity =>
            {
                entity.ToTable("lld_shutdowns");
                // Without this, LldsId would map to llds_id.
                entity.Property(e => e.LldsId).HasColumnName("lld_id");
            });

            modelBuilder.Entity<ThermistorMeasurements>().ToTable("thermistor_measurements");
            modelBuilder.Entity<SldLeakagesDetails>().ToTable("sld_leakages_details");
            modelBuilder.Entity<SldCounters>().ToTable("sld_counters");
            // Only the table name departs from the entity name (diagnostics, not diag). Its
            // columns still come from the final loop.
            modelBuilder.Entity<SldLeakagesDiag>().ToTable("sld_leakages_diagnostics");
            modelBuilder.Entity<RelaysSettings>().ToTable("relays_settings");
            modelBuilder.Entity<ScheduledActions>().ToTable("scheduled_actions");

            modelBuilder.Entity<ScheduledActionsContacts>(entity =>
            {
                entity.ToTable("scheduled_actions_contacts");
                // As with notifications, the pair is the key, so a scheduled action reaches each
                // contact through one row.
                entity.HasKey(e => new { e.ScheduledActionsId, e.ContactsId });
                entity.Property(e => e.ScheduledActionsId).HasColumnName("scheduled_action_id");
                entity.Property(e => e.ContactsId).HasColumnName("contact_id");
            });

            modelBuilder.Entity<RecirculationSensors>(entity =>
            {
                entity.ToTable("recirculation_sensors");
                entity.Property(e => e.TanksId).HasColumnName("tank_id");
            });

            // Every column not named above: the property name in snake_case.
            foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            {
                foreach (var property in entityType.GetProperties())
                {
                    // HasColumnName stores its name as this annotation. A property that has it
                    // keeps its explicit name, and one without it is renamed.
                    if (property.FindAnnotation(RelationalAnnotationNames.ColumnName) == null)
                    {
                        // For example, a property LeakRate on a table without explicit columns is
                        // stored in leak_rate.
                        property.SetColumnName(SnakeCase(property.Name));
                    }
                }
            }
        }

        private static string SnakeCase(string name)
        {
            // Walks the name once and copies each character lower-cased, inserting an underscore
            // before each character that starts a new word. A leading capital never gets one, and
            // an empty name yields an empty string.
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                // A word starts at an upper-case letter after a lower-case letter or digit, or at
                // the last capital of a run followed by a lower-case letter (ExternalOM4, ProbeCustomTLT).
                if (i > 0 && char.IsUpper(name[i]) &&
                    (char.IsLower(name[i - 1]) || char.IsDigit(name[i - 1]) ||
                     (i + 1 < name.Length && char.IsUpper(name[i - 1]) && char.IsLower(name[i + 1]))))
                {
                    // Trace of ExternalOM4: O follows lower-case l, so an underscore goes in. M
                    // follows capital O but is followed by 4, not a lower-case letter, so it gets
                    // none, and 4 is not upper-case, giving external_om4. In ProbeCustomTLT the
                    // last T has no next character, giving probe_custom_tlt.
                    sb.Append('_');
                }
                sb.Append(char.ToLowerInvariant(name[i]));
            }
            return sb.ToString();
        }
    }
}
