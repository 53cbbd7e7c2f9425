/*
 * Declares an Entity Framework Core migration that makes no schema changes but carries a full
 * description of the data model as it stands once the migration is applied. Up and Down issue no
 * operations, so applying or reverting it leaves every table as it is, while EF Core still records
 * or removes the migration ID in its history table. BuildTargetModel names each entity type by
 * string and maps its properties to columns with explicit store types. It also declares each
 * entity's keys, indexes and table name. Three closing blocks then link relays and straptable
 * details to their parents and each tank to its straptable. The DbContext attribute ties the
 * migration to DataContext, so it is listed only for that context.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

namespace Valdelio.Migrations
{
    /// <summary>
    /// EF Core reads both attributes when it discovers migrations. The context type decides which
    /// context the migration belongs to. The ID string sets the order, so any later migration for
    /// DataContext needs an ID that sorts after this one.
    /// </summary>
    [DbContext(typeof(DataContext))]
    [Migration("20200101000000_InitialCreate")]
    public class InitialCreate : Migration
    {
        /// <summary>
        /// No operations are issued, so nothing is created, altered or dropped when this runs. For
        /// the database to match the model below, its tables have to exist already; applying the
        /// migration only marks it as applied.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Also empty, so reverting only removes the history entry. Every table and row stays in
        /// place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Builds the model that EF Core exposes as this migration's TargetModel. Entity types are
        /// named by string rather than by CLR type, so this method compiles without referencing the
        /// entity classes. Each string still has to match a property name for the mapping to line
        /// up with DataContext's model.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Only an annotation on the model: it adds no table, column or index and changes no
            // mapping.
            modelBuilder.HasAnnotation("ProductVersion", "3.1.4");

            // Each string column here is varchar(255) and nullable, because no IsRequired is set
            // on a reference-type property. A contact row can therefore omit any of name, email
            // and phone.
            modelBuilder.Entity("Maglink.Dbsch.Contacts", b =>
            {
                // ValueGeneratedOnAdd has the store assign the key on insert. An entity whose Id
                // is still 0, the default for long, is inserted without an id and gets the
                // assigned value back after SaveChanges.
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // A nullable DateTime gives a column that accepts NULL. No default value or value
                // generation is configured, so the model never fills created_at or updated_at by
                // itself; code has to set them.
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<string>("Email")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("email");

                b.Property<string>("Name")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("name");

                b.Property<string>("Phone")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("phone");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // A single-column primary key on id. Together with ValueGeneratedOnAdd, this makes
                // id unique and assigned by the store.
                b.HasKey("Id");

                // A plain, non-unique index. HasDatabaseName fixes its name so the model matches
                // an index called exactly this, rather than one named by EF Core's default
                // convention.
                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_contacts_deleted_at");

                // Gives the table name explicitly. Without it, EF Core would derive the name from
                // the DbSet or entity type name, and the model would no longer match the lowercase
                // table.
                b.ToTable("contacts");
            });

            // Each delivery row pairs an initial and a final set of the same tank readings: level,
            // volume, compensated volume, status, temperature, time, water level and water volume.
            // It adds final_delivered_volume on top. Nothing in the model relates the two sets, so
            // any difference between them is worked out in code.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // A non-nullable bool, so aborted is a required column and every delivery row must
                // say true or false. The leakages table maps the same column as bool? and allows
                // NULL there.
                b.Property<bool>("Aborted")
                    .HasColumnType("bool")
                    .HasColumnName("aborted");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Stored as a plain nullable bigint rather than datetime. Any meaning or
                // conversion of the value is left to the code that reads it.
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                // All readings are nullable REAL columns, so a row can be stored with any subset
                // of values present. Code reading them must handle null separately from zero.
                b.Property<double?>("FinalDeliveredVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_delivered_volume");

                b.Property<double?>("FinalProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_level");

                b.Property<double?>("FinalProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume");

                b.Property<double?>("FinalProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume_comp");

                // Status values are raw integers with no enum conversion configured, so the number
                // in the column is exactly what the long? property holds.
                b.Property<long?>("FinalTankStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("final_tank_status");

                b.Property<double?>("FinalTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("final_temperature");

                // The initial and final times use bigint like eltano_on, while created_at and
                // updated_at use datetime. Comparing one kind with the other requires a conversion
                // in code.
                b.Property<long?>("FinalTime")
                    .HasColumnType("bigint")
                    .HasColumnName("final_time");

                b.Property<double?>("FinalWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_level");

                b.Property<double?>("FinalWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_volume");

                b.Property<double?>("InitialProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_level");

                b.Property<double?>("InitialProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume");

                b.Property<double?>("InitialProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume_comp");

                b.Property<long?>("InitialTankStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("initial_tank_status");

                b.Property<double?>("InitialTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_temperature");

                b.Property<long?>("InitialTime")
                    .HasColumnType("bigint")
                    .HasColumnName("initial_time");

                b.Property<double?>("InitialWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_level");

                b.Property<double?>("InitialWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_volume");

                // A nullable integer with no relationship to the tanks table in this model. The
                // database therefore checks nothing when a delivery names a tank number.
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                // Like every other named index here, this one is non-unique because no IsUnique
                // call is made.
                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_deliveries_deleted_at");

                // This named index is on the Id column, not on eltano_on. The same pattern
                // appears in measurements, sales and tank_alarms, and the snapshot must keep it as
                // stated to match the existing index.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_deliveries_eltano");

                // Indexes tank_number without a uniqueness constraint. Many deliveries per tank
                // are allowed, and queries filtered by tank number can use the index.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_deliveries_tank_number");

                b.ToTable("deliveries");
            });

            // Leakage rows carry the same initial and final reading columns as deliveries. They
            // add hourly_leakage, leak_threshold, passed, reason and the regression_m and
            // regression_q pair. Unlike deliveries, this table has no eltano_on column or matching
            // index.
            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // Nullable here, so a row can leave aborted unset. Code reading it has to handle
                // null as a third case besides true and false.
                b.Property<bool?>("Aborted")
                    .HasColumnType("bool")
                    .HasColumnName("aborted");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // The leakages counterpart to final_delivered_volume in deliveries. It is also a
                // nullable REAL with no link to the initial and final volumes beyond sharing the
                // row.
                b.Property<double?>("FinalLeakedVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_leaked_volume");

                b.Property<double?>("FinalProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_level");

                b.Property<double?>("FinalProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume");

                b.Property<double?>("FinalProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume_comp");

                b.Property<long?>("FinalTankStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("final_tank_status");

                b.Property<double?>("FinalTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("final_temperature");

                b.Property<long?>("FinalTime")
                    .HasColumnType("bigint")
                    .HasColumnName("final_time");

                b.Property<double?>("FinalWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_level");

                b.Property<double?>("FinalWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_volume");

                b.Property<double?>("HourlyLeakage")
                    .HasColumnType("REAL")
                    .HasColumnName("hourly_leakage");

                b.Property<double?>("InitialProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_level");

                b.Property<double?>("InitialProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume");

                b.Property<double?>("InitialProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume_comp");

                b.Property<long?>("InitialTankStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("initial_tank_status");

                b.Property<double?>("InitialTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_temperature");

                b.Property<long?>("InitialTime")
                    .HasColumnType("bigint")
                    .HasColumnName("initial_time");

                b.Property<double?>("InitialWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_level");

                b.Property<double?>("InitialWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_volume");

                // leak_threshold is an integer column while hourly_leakage is REAL. Comparing the
                // two in code converts the long to a double.
                b.Property<long?>("LeakThreshold")
                    .HasColumnType("INTEGER")
                    .HasColumnName("leak_threshold");

                // passed and reason are both nullable and independent of each other. A row can
                // therefore be stored with neither, or with a reason but no pass flag.
                b.Property<bool?>("Passed")
                    .HasColumnType("bool")
                    .HasColumnName("passed");

                b.Property<string>("Reason")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("reason");

                // Two independent nullable REAL columns, so either one can be NULL without the
                // other.
                b.Property<double?>("RegressionM")
                    .HasColumnType("REAL")
                    .HasColumnName("regression_m");

                b.Property<double?>("RegressionQ")
                    .HasColumnType("REAL")
                    .HasColumnName("regression_q");

                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_leakages_deleted_at");

                // Lets leakage lookups by tank number use an index. The index is not unique, so
                // several leakage rows per tank are allowed.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_leakages_tank_number");

                b.ToTable("leakages");
            });

            // Measurements and tank_alarms declare the same reading columns and the same three
            // named indexes; tank_alarms adds only ack_status. Keeping the two tables aligned
            // means changing both together.
            modelBuilder.Entity("Maglink.Dbsch.Measurements", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<double?>("Density")
                    .HasColumnType("REAL")
                    .HasColumnName("density");

                b.Property<double?>("DensityComp")
                    .HasColumnType("REAL")
                    .HasColumnName("density_comp");

                b.Property<double?>("DensityLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("density_level");

                // eltano_on and measured_on are both bigint values held as long?. They are stored
                // separately, so a row can have one without the other.
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                b.Property<long?>("MeasuredOn")
                    .HasColumnType("bigint")
                    .HasColumnName("measured_on");

                b.Property<long?>("ProbeStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_status");

                b.Property<double?>("ProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("product_level");

                b.Property<double?>("ProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("product_volume");

                b.Property<double?>("ProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("product_volume_comp");

                // Each measurement holds both tank_id and tank_number. Neither column is tied to
                // the tanks table by a relationship in this model, so the database checks neither
                // against existing tanks.
                b.Property<long?>("TankId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_id");

                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                b.Property<double?>("Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("temperature");

                // temperature_comp is an INTEGER column while temperature is REAL, so the two
                // properties do not share a type even though their names pair up.
                b.Property<long?>("TemperatureComp")
                    .HasColumnType("INTEGER")
                    .HasColumnName("temperature_comp");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.Property<double?>("WaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("water_level");

                b.Property<double?>("WaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("water_volume");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_measurements_deleted_at");

                b.HasIndex("Id")
                    .HasDatabaseName("idx_measurements_eltano");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_measurements_tank_number");

                b.ToTable("measurements");
            });

            // email, print and sms are non-nullable bools, so each notification row must state
            // every channel as true or false. key is a nullable integer with no index on it.
            modelBuilder.Entity("Maglink.Dbsch.Notifications", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<bool>("Email")
                    .HasColumnType("bool")
                    .HasColumnName("email");

                b.Property<long?>("Key")
                    .HasColumnType("INTEGER")
                    .HasColumnName("key");

                b.Property<string>("Name")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("name");

                b.Property<bool>("Print")
                    .HasColumnType("bool")
                    .HasColumnName("print");

                b.Property<bool>("Sms")
                    .HasColumnType("bool")
                    .HasColumnName("sms");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_notifications_deleted_at");

                b.ToTable("notifications");
            });

            // This join table links notifications and contacts through the pair of IDs. Neither
            // column is store-generated, so both must be set before insert.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
            {
                b.Property<long>("NotificationId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("notification_id");

                b.Property<long>("ContactId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("contact_id");

                // A composite primary key on the pair. The same notification and contact can be
                // linked only once, and inserting a duplicate pair fails on the key. No HasOne is
                // declared for this entity, so the model enforces no link from either ID to its
                // table.
                b.HasKey("NotificationId", "ContactId");

                b.ToTable("notifications_contacts");
            });

            // product_types has no timestamp or deleted_at columns, unlike most tables here. Its
            // only named index is on key.
            modelBuilder.Entity("Maglink.Dbsch.ProductTypes", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<double?>("CoeffComp")
                    .HasColumnType("REAL")
                    .HasColumnName("coeff_comp");

                b.Property<long?>("GilbarcoCode")
                    .HasColumnType("INTEGER")
                    .HasColumnName("gilbarco_code");

                b.Property<long?>("Key")
                    .HasColumnType("INTEGER")
                    .HasColumnName("key");

                b.Property<string>("Name")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("name");

                b.HasKey("Id");

                // A non-unique index, so two product types may share a key value. Lookups by key
                // can still use the index.
                b.HasIndex("Key")
                    .HasDatabaseName("idx_product_types_key");

                b.ToTable("product_types");
            });

            // A relay row belongs optionally to a tank through TanksId, which links to the tanks
            // table in the relationship block further down.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<bool>("Internal")
                    .HasColumnType("bool")
                    .HasColumnName("internal");

                b.Property<long?>("RelayNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("relay_number");

                // The property name TanksId differs from its column tank_id. LINQ queries use
                // TanksId, while raw SQL uses tank_id.
                b.Property<long?>("TanksId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_id");

                b.Property<long?>("TriggerStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("trigger_status");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_relays_deleted_at");

                // No HasDatabaseName is given here, so this index takes EF Core's default name
                // built from the table and column. It backs the foreign key declared further down.
                b.HasIndex("TanksId");

                b.ToTable("relays");
            });

            // A sales row holds paired B and C fields for delay, error flags and time, together
            // with volumes, a fueling position and a meter id. Only complete, besides id, is
            // required; every other column allows NULL.
            modelBuilder.Entity("Maglink.Dbsch.Sales", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<bool>("Complete")
                    .HasColumnType("bool")
                    .HasColumnName("complete");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<double?>("CumulativeVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("cumulative_volume");

                b.Property<long?>("DelayB")
                    .HasColumnType("INTEGER")
                    .HasColumnName("delay_b");

                b.Property<long?>("DelayC")
                    .HasColumnType("INTEGER")
                    .HasColumnName("delay_c");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Each side keeps its flags in one nullable integer. Any bit meaning is applied in
                // code, not by the model.
                b.Property<long?>("ErrorsFlagsB")
                    .HasColumnType("INTEGER")
                    .HasColumnName("errors_flags_b");

                b.Property<long?>("ErrorsFlagsC")
                    .HasColumnType("INTEGER")
                    .HasColumnName("errors_flags_c");

                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                b.Property<long?>("FuelingPosition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("fueling_position");

                b.Property<long?>("MeterId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("meter_id");

                b.Property<long?>("TimeB")
                    .HasColumnType("bigint")
                    .HasColumnName("time_b");

                b.Property<long?>("TimeC")
                    .HasColumnType("bigint")
                    .HasColumnName("time_c");

                b.Property<double?>("TransactionVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("transaction_volume");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_sales_deleted_at");

                // Covers fueling_position only, so queries by fueling position can use it. Because
                // it is non-unique, many sales per position are allowed.
                b.HasIndex("FuelingPosition")
                    .HasDatabaseName("idx_sales_open");

                b.HasIndex("Id")
                    .HasDatabaseName("idx_sales_eltano");

                b.ToTable("sales");
            });

            // A settings row carries key, group, description and sequence, plus four nullable
            // typed value columns for date-time, integer, real and text. The model does not
            // require exactly one of them to be set, so reading code decides which column holds
            // the value.
            modelBuilder.Entity("Maglink.Dbsch.Settings", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<string>("Description")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("description");

                // The column is named group, which is an SQL keyword. EF Core quotes identifiers
                // in the SQL it produces, but any hand-written SQL against this table must quote
                // the name too.
                b.Property<string>("Group")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("group");

                // Here key is a string, unlike the integer key in notifications and product_types.
                // It has no index and no uniqueness constraint in the model.
                b.Property<string>("Key")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("key");

                // A nullable integer with no index. Any ordering of settings by sequence happens
                // in queries, and rows where sequence is NULL sort according to the provider's
                // NULL ordering.
                b.Property<long?>("Sequence")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sequence");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.Property<DateTime?>("ValueDateTime")
                    .HasColumnType("datetime")
                    .HasColumnName("value_date_time");

                b.Property<long?>("ValueInt")
                    .HasColumnType("INTEGER")
                    .HasColumnName("value_int");

                b.Property<double?>("ValueReal")
                    .HasColumnType("REAL")
                    .HasColumnName("value_real");

                b.Property<string>("ValueText")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("value_text");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_settings_deleted_at");

                b.ToTable("settings");
            });

            // Each detail row holds level, volume and difference values in two forms, the
            // import-unit columns and the mm and lt ones. It belongs to at most one straptable
            // through straptable_id.
            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<double?>("DiffImportUnit")
                    .HasColumnType("REAL")
                    .HasColumnName("diff_import_unit");

                b.Property<double?>("DiffLt")
                    .HasColumnType("REAL")
                    .HasColumnName("diff_lt");

                b.Property<double?>("LevelImportUnit")
                    .HasColumnType("REAL")
                    .HasColumnName("level_import_unit");

                b.Property<double?>("LevelMm")
                    .HasColumnType("REAL")
                    .HasColumnName("level_mm");

                // The property StraptablesId maps to the column straptable_id. The relationship
                // block further down uses this property as the foreign key to straptables.
                b.Property<long?>("StraptablesId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("straptable_id");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.Property<double?>("VolumeImportUnit")
                    .HasColumnType("REAL")
                    .HasColumnName("volume_import_unit");

                b.Property<double?>("VolumeLt")
                    .HasColumnType("REAL")
                    .HasColumnName("volume_lt");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_straptable_details_deleted_at");

                // An index under EF Core's default name, backing the foreign key from details to
                // straptables.
                b.HasIndex("StraptablesId");

                b.ToTable("straptable_details");
            });

            // decimal_separator, field_separator, level_unit and volume_unit are integer columns.
            // The separator and unit choices are therefore stored as numbers that code must map
            // back before use.
            modelBuilder.Entity("Maglink.Dbsch.Straptables", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<long?>("DecimalSeparator")
                    .HasColumnType("INTEGER")
                    .HasColumnName("decimal_separator");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<long?>("FieldSeparator")
                    .HasColumnType("INTEGER")
                    .HasColumnName("field_separator");

                b.Property<string>("Filename")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("filename");

                b.Property<long?>("LevelUnit")
                    .HasColumnType("INTEGER")
                    .HasColumnName("level_unit");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // Unlike the bigint time columns elsewhere, uploaded_on is declared with the store
                // type INTEGER. The CLR type is still long?.
                b.Property<long?>("UploadedOn")
                    .HasColumnType("INTEGER")
                    .HasColumnName("uploaded_on");

                b.Property<long?>("VolumeUnit")
                    .HasColumnType("INTEGER")
                    .HasColumnName("volume_unit");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_straptables_deleted_at");

                b.ToTable("straptables");
            });

            // Mirrors the measurements columns and indexes, with ack_status added.
            modelBuilder.Entity("Maglink.Dbsch.TankAlarms", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // The only column that measurements lacks. It is a nullable integer, so an alarm
                // row can carry no acknowledgement value at all.
                b.Property<long?>("AckStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("ack_status");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<double?>("Density")
                    .HasColumnType("REAL")
                    .HasColumnName("density");

                b.Property<double?>("DensityComp")
                    .HasColumnType("REAL")
                    .HasColumnName("density_comp");

                b.Property<double?>("DensityLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("density_level");

                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                b.Property<long?>("MeasuredOn")
                    .HasColumnType("bigint")
                    .HasColumnName("measured_on");

                b.Property<long?>("ProbeStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_status");

                b.Property<double?>("ProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("product_level");

                b.Property<double?>("ProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("product_volume");

                b.Property<double?>("ProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("product_volume_comp");

                b.Property<long?>("TankId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_id");

                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                b.Property<double?>("Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("temperature");

                b.Property<long?>("TemperatureComp")
                    .HasColumnType("INTEGER")
                    .HasColumnName("temperature_comp");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.Property<double?>("WaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("water_level");

                b.Property<double?>("WaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("water_volume");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_tank_alarms_deleted_at");

                b.HasIndex("Id")
                    .HasDatabaseName("idx_tank_alarms_eltano");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_tank_alarms_tank_number");

                b.ToTable("tank_alarms");
            });

            // tank_groups holds a number and a description per group. Tanks point at a group
            // through their TankGroup column, but the model declares no relationship between the
            // two, so the database does not check that a group exists.
            modelBuilder.Entity("Maglink.Dbsch.TankGroups", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<string>("GroupDescription")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("group_description");

                b.Property<long?>("GroupNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("group_number");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_tank_groups_deleted_at");

                b.ToTable("tank_groups");
            });

            // tanks holds per-tank configuration: alarm thresholds, offsets, manual density
            // values, capacity limits, probe and product codes, and a link to a straptable. Only
            // id and enabled are required; every other column allows NULL.
            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<double?>("AefT1Inner")
                    .HasColumnType("REAL")
                    .HasColumnName("aef_t1_inner");

                b.Property<double?>("AefT1Outer")
                    .HasColumnType("REAL")
                    .HasColumnName("aef_t1_outer");

                b.Property<double?>("AefT2Inner")
                    .HasColumnType("REAL")
                    .HasColumnName("aef_t2_inner");

                b.Property<double?>("AefT2Outer")
                    .HasColumnType("REAL")
                    .HasColumnName("aef_t2_outer");

                b.Property<double?>("AlarmH")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_h");

                b.Property<double?>("AlarmHh")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_hh");

                b.Property<double?>("AlarmL")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_l");

                b.Property<double?>("AlarmLl")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_ll");

                b.Property<double?>("AlarmWater")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_water");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                b.Property<double?>("DensityCompManual")
                    .HasColumnType("REAL")
                    .HasColumnName("density_comp_manual");

                b.Property<double?>("DensityManual")
                    .HasColumnType("REAL")
                    .HasColumnName("density_manual");

                // The only non-nullable column besides id, so every tank row must state whether it
                // is enabled.
                b.Property<bool>("Enabled")
                    .HasColumnType("bool")
                    .HasColumnName("enabled");

                b.Property<double?>("MaxLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("max_level");

                b.Property<double?>("MaxVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("max_volume");

                b.Property<double?>("OffsetProduct")
                    .HasColumnType("REAL")
                    .HasColumnName("offset_product");

                b.Property<double?>("OffsetWater")
                    .HasColumnType("REAL")
                    .HasColumnName("offset_water");

                b.Property<long?>("ProbeType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_type");

                b.Property<long?>("ProductFamily")
                    .HasColumnType("INTEGER")
                    .HasColumnName("product_family");

                b.Property<string>("Serial")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("serial");

                b.Property<long?>("StraptableId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("straptable_id");

                b.Property<string>("TankDescription")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("tank_description");

                // This property has no HasColumnName, so it maps to a column named after the
                // property, TankGroup, instead of a snake_case name like its neighbours. Raw SQL
                // has to use that exact name.
                b.Property<long?>("TankGroup")
                    .HasColumnType("INTEGER");

                // tank_number is neither indexed nor unique on tanks, while measurements,
                // deliveries, leakages and tank_alarms each index their own tank_number column.
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.Property<double?>("WaterMinFloatLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("water_min_float_level");

                b.Property<long?>("WorkingCapacity")
                    .HasColumnType("INTEGER")
                    .HasColumnName("working_capacity");

                b.HasKey("Id");

                b.HasIndex("DeletedAt")
                    .HasDatabaseName("idx_tanks_deleted_at");

                // An index under EF Core's default name, backing the foreign key from tanks to
                // straptables that is declared further down.
                b.HasIndex("StraptableId");

                b.ToTable("tanks");
            });

            // users has no timestamp columns and no deleted_at index. is_admin and is_super_admin
            // are required bools, so every user row states both flags, while username, password
            // and token are nullable varchar(255).
            modelBuilder.Entity("Maglink.Dbsch.Users", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                b.Property<bool>("IsAdmin")
                    .HasColumnType("bool")
                    .HasColumnName("is_admin");

                b.Property<bool>("IsSuperAdmin")
                    .HasColumnType("bool")
                    .HasColumnName("is_super_admin");

                b.Property<string>("Password")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("password");

                b.Property<string>("Token")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("token");

                b.Property<string>("Username")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("username");

                b.HasKey("Id");

                b.ToTable("users");
            });

            // A second Entity call with the same name adds to the configuration above instead of
            // replacing it. Relationships are set here, after every entity type has been declared,
            // so both ends can be resolved by name.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
            {
                // Relays have no navigation back to their tank (null), while Tanks exposes a
                // Relays collection. Because TanksId is long?, the link is optional and a relay
                // with a NULL tank_id is valid. No OnDelete is given, so EF Core's default for
                // optional relationships applies: deleting a tank clears TanksId on relays loaded
                // in the context.
                b.HasOne("Maglink.Dbsch.Tanks", null)
                    .WithMany("Relays")
                    .HasForeignKey("TanksId");
            });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
            {
                // The same pattern as relays: Straptables exposes a Details collection, the
                // details have no navigation back, and a NULL straptable_id leaves a detail
                // unattached.
                b.HasOne("Maglink.Dbsch.Straptables", null)
                    .WithMany("Details")
                    .HasForeignKey("StraptablesId");
            });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
            {
                // Here the navigation sits on Tanks as Straptable, and WithMany without a name
                // gives Straptables no collection of tanks. Many tanks can share one straptable,
                // and a nullable StraptableId lets a tank have none.
                b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                    .WithMany()
                    .HasForeignKey("StraptableId");
            });
        }
    }
}
