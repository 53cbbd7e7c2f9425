/*
 * Adds four non-nullable floating-point columns to the deliveries table, and records the full
 * entity model the context should match once they exist. Up creates the columns with a default of
 * 0.0, so rows already in the table get a value. Down drops the same four columns by name.
 * BuildTargetModel changes nothing in the database; it describes each mapped table's column types,
 * keys, indexes and relationships by string entity name. Its Deliveries block must keep naming the
 * same four columns that Up adds. The migration tooling calls Up when applying and Down when
 * reverting, and takes the context type from the class attributes.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
namespace Valdelio.Migrations
{
    /// <summary>
    /// Ties this migration to the named context type, so the tooling only picks it up for that
    /// context. The Migration attribute's identifier sets where this migration falls in the order
    /// of applied migrations, and it is the key stored in the migrations history table once the
    /// migration has run. If the identifier is renamed, an already-migrated database sees it as a
    /// new, unapplied migration.
    /// </summary>
    [DbContext(typeof(Dbsch.DataContext))]
    [Migration("20200618115618_AddDeliveryDetails")]
public class AddDeliveryDetails : Migration
    {
        /// <summary>
        /// Runs when the migration is applied. The four AddColumn calls do not depend on each
        /// other, but every column name and the table name must match both Down and the
        /// HasColumnName values in the Deliveries block below. Otherwise Down and the recorded
        /// model no longer describe the real schema.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so rows already in deliveries need a value, and defaultValue
            // 0.0 supplies it. A delivery stored before this migration therefore reads back 0.0
            // here, the same as a measured zero. This column alone cannot tell old rows apart from
            // real zero readings.
            migrationBuilder.AddColumn<double>(
                name: "final_delivered_density",
                table: "deliveries",
                nullable: false,
                defaultValue: 0.0);
            // The C# property mapped to this column is DeliveryNetVolume, not a name built from
            // the column. The only link between the two is HasColumnName in the model below.
            migrationBuilder.AddColumn<double>(
                name: "final_delivered_volume_comp",
                table: "deliveries",
                nullable: false,
                defaultValue: 0.0);
            migrationBuilder.AddColumn<double>(
                name: "final_delivered_temperature",
                table: "deliveries",
                nullable: false,
                defaultValue: 0.0);
            // Same default rule as the other three columns: a weight of 0.0 on a row can simply
            // mean the row predates the column.
            migrationBuilder.AddColumn<double>(
                name: "final_delivered_weight",
                table: "deliveries",
                nullable: false,
                defaultValue: 0.0);
        }
        /// <summary>
        /// Reverses Up by dropping the four columns. Any values written into them since the
        /// migration ran are lost on revert, while the other deliveries columns and their data stay
        /// as they are. Each name must match the one used in Up exactly.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The columns are dropped in the same order they were added. Each call stands alone,
            // so the order carries no dependency.
            migrationBuilder.DropColumn(
                name: "final_delivered_density",
                table: "deliveries");
            migrationBuilder.DropColumn(
                name: "final_delivered_volume_comp",
                table: "deliveries");
            migrationBuilder.DropColumn(
                name: "final_delivered_temperature",
                table: "deliveries");
            migrationBuilder.DropColumn(
                name: "final_delivered_weight",
                table: "deliveries");
        }
        /// <summary>
        /// Describes the whole model as it stands after Up. It uses string entity names and
        /// explicit column names and types, so it does not depend on the current shape of the C#
        /// entity classes. It issues no schema changes of its own; the tooling reads it as this
        /// migration's target model. Editing it changes what the tooling believes the schema to be,
        /// not the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // An annotation only: it records the tooling version on the model and has no effect on
            // tables or columns.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");
            // Each Entity block names its type by string and lists properties with their exact
            // column type and column name. Property names map to snake_case columns only because
            // each HasColumnName says so, not by convention.
            modelBuilder.Entity("Maglink.Dbsch.Contacts", b =>
                {
                    // ValueGeneratedOnAdd lets the database assign the long key on insert.
                    // Inserting code leaves Id at its default and reads the generated value back.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");
                    // Timestamps are nullable DateTime values stored as datetime, so a row can
                    // exist with no created, updated or deleted time.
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
                    b.HasKey("Id");
                    // Named index over deleted_at, so queries that filter or sort on it can use an
                    // index instead of scanning contacts. Most tables below repeat this pattern,
                    // with names formed as idx_ plus the table name plus _deleted_at.
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_contacts_deleted_at");
                    b.ToTable("contacts");
                });
            // Countries use TEXT columns rather than varchar(255) and have no timestamp columns.
            modelBuilder.Entity("Maglink.Dbsch.Countries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");
                    b.Property<string>("CountryCode")
                        .HasColumnType("TEXT")
                        .HasColumnName("country_code");
                    b.Property<string>("CountryDesc")
                        .HasColumnType("TEXT")
                        .HasColumnName("country_desc");
                    b.HasKey("Id");
                    // Unique index with no explicit name: the database rejects a second row with
                    // the same country_code. The index name comes from the tooling's default
                    // naming.
                    b.HasIndex("CountryCode")
                        .IsUnique();
                    b.ToTable("countries");
                });
            // Deliveries holds the older nullable final_* readings alongside the four non-nullable
            // columns added by Up. Initial* and Final* columns come in pairs with the same
            // suffixes, and each side has its own time column, initial_time and final_time.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");
                    // Aborted is a non-nullable bool, so every delivery row holds true or false.
                    // The Leakages entity below uses bool? for its Aborted column instead.
                    b.Property<bool>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");
                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");
                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");
                    // These four non-nullable doubles are the columns added by Up. Their property
                    // names (DeliveryDensity, DeliveryNetVolume, DeliveryTemperature,
                    // DeliveryWeight) differ from the column names, and their non-nullable type
                    // matches nullable: false there. If one of them became double? without a
                    // matching migration, the recorded model and the real NOT NULL column would
                    // disagree.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_density");
                    // DeliveryNetVolume maps to final_delivered_volume_comp. That is a separate
                    // column from final_delivered_volume, which FinalDeliveredVolume maps further
                    // down, and the two differ in nullability as well as name.
                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");
                    b.Property<double>("DeliveryTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_temperature");
                    b.Property<double>("DeliveryWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_weight");
                    // EltanoOn is a nullable long stored as bigint, the same type as FinalTime and
                    // InitialTime rather than datetime.
                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");
                    // An older nullable column that this migration does not touch. Unlike the four
                    // added columns, null here means no value was stored.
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
                    // Status values are kept as nullable integers, and the model does not describe
                    // the codes they hold.
                    b.Property<long?>("FinalTankStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("final_tank_status");
                    b.Property<double?>("FinalTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_temperature");
                    // FinalTime and InitialTime are stored as bigint numbers, not datetime, so any
                    // conversion to a date happens outside this model.
                    b.Property<long?>("FinalTime")
                        .HasColumnType("bigint")
                        .HasColumnName("final_time");
                    b.Property<double?>("FinalWaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("final_water_level");
                    b.Property<double?>("FinalWaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_water_volume");
                    // The Initial* columns mirror the Final* set with the same types (REAL
                    // readings, INTEGER status, bigint time), so code that fills one side can map
                    // the other the same way.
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
                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");
                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");
                    b.HasKey("Id");
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_deliveries_deleted_at");
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");
                    // Indexes tank_number so per-tank lookups of deliveries can use an index. The
                    // index is not unique, so many deliveries may share a tank number.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");
                    b.ToTable("deliveries");
                });
            // Apart from its key, FileRecords has only non-nullable columns, three longs and the
            // Updated flag. Every row stores a value in each, falling back to C# defaults such as
            // 0 and false if left unset. The table has no timestamp or deleted_at columns.
            modelBuilder.Entity("Maglink.Dbsch.FileRecords", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");
                    b.Property<long>("DbRecordId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("db_record_id");
                    b.Property<long>("FileRecordId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("file_record_id");
                    b.Property<long>("FileType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("file_type");
                    b.Property<bool>("Updated")
                        .HasColumnType("bool")
                        .HasColumnName("updated");
                    b.HasKey("Id");
                    b.ToTable("file_records");
                });
            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");
                    // Unlike in Deliveries, Aborted here is bool?, so a leakage row can leave it
                    // unset, and code that reads it must handle null as a third state.
                    b.Property<bool?>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");
                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");
                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");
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
                    b.Property<long?>("LeakThreshold")
                        .HasColumnType("INTEGER")
                        .HasColumnName("leak_threshold");
                    b.Property<bool?>("Passed")
                        .HasColumnType("bool")
                        .HasColumnName("passed");
                    b.Property<string>("Reason")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("reason");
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
                    b.Property<bool?>("Valid")
                        .HasColumnType("bool")
                        .HasColumnName("valid");
                    b.HasKey("Id");
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_leakages_deleted_at");
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");
                    b.ToTable("leakages");
                });
            // Measurements carries level, volume, density, temperature and probe status columns,
            // plus both tank_id and tank_number. The model declares no relationship for tank_id,
            // so it is not enforced as a foreign key.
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
                    b.Property<double?>("TemperatureComp")
                        .HasColumnType("REAL")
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
            // Email, Print and Sms are non-nullable bools, so each notification row stores true or
            // false for each of the three. Key is a nullable integer with no index.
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
            // Join table between notifications and contacts, with no surrogate key and no value
            // generation. The caller must set both ids before insert.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    b.Property<long>("NotificationId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("notification_id");
                    b.Property<long>("ContactId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("contact_id");
                    // Composite primary key over notification_id and contact_id: a given
                    // notification and contact can be linked at most once, and inserting the same
                    // pair again is rejected. The model declares no foreign keys here, so these
                    // mappings do not refuse ids that match no notification or contact.
                    b.HasKey("NotificationId", "ContactId");
                    b.ToTable("notifications_contacts");
                });
            // Options rows have several typed value columns (value_int, value_real, value_text,
            // value_date_time) alongside group, order and a json text column. All are nullable, so
            // nothing in the model requires any particular one to be set.
            modelBuilder.Entity("Maglink.Dbsch.Options", b =>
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
                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");
                    b.Property<string>("Json")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("json");
                    b.Property<long?>("Order")
                        .HasColumnType("INTEGER")
                        .HasColumnName("order");
                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");
                    // In Options, ValueDateTime is a nullable long stored as INTEGER. Settings
                    // below maps its ValueDateTime as DateTime? in a datetime column, so code
                    // reading one table's value cannot reuse the other's type.
                    b.Property<long?>("ValueDateTime")
                        .HasColumnType("INTEGER")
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
                        .HasDatabaseName("idx_options_deleted_at");
                    b.ToTable("options");
                });
            // The Key index is not unique, so several product types may share a key, and a lookup
            // by key can return more than one row.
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
                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");
                    b.ToTable("product_types");
                });
            // A relay belongs to a tank through TanksId. The relationship itself is declared near
            // the end of this method, with Tanks exposing a Relays collection and no navigation
            // pointing back from Relays.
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
                    // Internal is a non-nullable bool, so every relay stores true or false for it,
                    // while its number, tank link and trigger status may be null.
                    b.Property<bool>("Internal")
                        .HasColumnType("bool")
                        .HasColumnName("internal");
                    b.Property<long?>("RelayNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("relay_number");
                    // The property is TanksId but the column is tank_id. The foreign key is
                    // configured on the property name, so renaming either side must keep
                    // HasColumnName and HasForeignKey in step. Because the type is long?, a relay
                    // can exist with no tank.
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
                    // Unnamed index over the foreign key column, so its database name comes from
                    // the tooling's default naming rather than the idx_ pattern used elsewhere.
                    b.HasIndex("TanksId");
                    b.ToTable("relays");
                });
            // Sales has paired B and C columns for delay, error flags and time. Complete is a
            // non-nullable bool, while the volume, position, meter and event columns are nullable.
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
                    b.Property<long?>("ErrorsFlagsB")
                        .HasColumnType("INTEGER")
                        .HasColumnName("errors_flags_b");
                    b.Property<long?>("ErrorsFlagsC")
                        .HasColumnType("INTEGER")
                        .HasColumnName("errors_flags_c");
                    b.Property<long?>("EventId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("event_id");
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
                    // Indexes fueling_position under the name idx_sales_open. It is not unique, so
                    // several sales may share one fueling position.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");
                    b.ToTable("sales");
                });
            // Settings has the same group, description and typed value columns as Options. It adds
            // a string Key and a Sequence column where Options has Order and Json.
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
                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");
                    // Key is a plain varchar with no index and no uniqueness rule, so duplicate
                    // keys are accepted and lookups by key are not backed by an index.
                    b.Property<string>("Key")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("key");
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
            // Each detail row pairs a level with a volume twice: once in the columns suffixed mm
            // and lt, and once in the import_unit columns. Rows link to their straptable through
            // StraptablesId.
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
                    // Property StraptablesId maps to column straptable_id and is the foreign key
                    // for the Straptables-to-Details relationship at the end of the method. It is
                    // nullable, so a detail row can exist without a parent.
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
                    // Named index over the foreign key, so a straptable's detail rows can be
                    // fetched by straptable_id without a full scan.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");
                    b.ToTable("straptable_details");
                });
            // Straptables have no foreign keys of their own: Tanks point at them through
            // StraptableId, and StraptableDetails through StraptablesId. The separator and unit
            // settings are nullable integers, and UploadedOn is an integer rather than a datetime.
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
                    b.Property<long?>("UploadedOn")
                        .HasColumnType("INTEGER")
                        .HasColumnName("uploaded_on");
                    b.Property<long?>("VolumeUnit")
                        .HasColumnType("INTEGER")
                        .HasColumnName("volume_unit");
                    b.HasKey("Id");
                    b.ToTable("straptables");
                });
            // TankAlarms carries the same reading, probe and tank columns as Measurements, plus a
            // nullable ack_status integer and its own set of indexes.
            modelBuilder.Entity("Maglink.Dbsch.TankAlarms", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");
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
            // A tank group holds a number and a description. Tanks refer to a group through their
            // tank_group integer, but the model declares no relationship, so that value is not
            // checked against this table.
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
                    // GroupNumber has no index or uniqueness rule, so two groups may share a
                    // number.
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
            // Tanks hold per-tank configuration: alarm levels, offsets, manual density values,
            // maximum level and volume, leakage and delivery thresholds, and the links to a
            // straptable and a group. Apart from the key, the only non-nullable column is Enabled.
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
                    b.Property<string>("AutoCalibrationEnabled")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("auto_calibration_enabled");
                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");
                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");
                    b.Property<long?>("DeliveryEnding")
                        .HasColumnType("INTEGER")
                        .HasColumnName("delivery_ending");
                    b.Property<long?>("DeliveryStarting")
                        .HasColumnType("INTEGER")
                        .HasColumnName("delivery_starting");
                    b.Property<double?>("DeliveryThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("delivery_threshold");
                    b.Property<double?>("DensityCompManual")
                        .HasColumnType("REAL")
                        .HasColumnName("density_comp_manual");
                    b.Property<double?>("DensityManual")
                        .HasColumnType("REAL")
                        .HasColumnName("density_manual");
                    // Enabled is a non-nullable bool, so a tank row always records true or false
                    // here, whatever else is left null.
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
                    b.Property<double?>("StaticLeakageThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("static_leakage_threshold");
                    // Nullable foreign key to Straptables, used by the relationship with the
                    // Straptable navigation at the end of the method. A tank may have no
                    // straptable.
                    b.Property<long?>("StraptableId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("straptable_id");
                    b.Property<string>("TankDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("tank_description");
                    b.Property<long?>("TankGroup")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_group");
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
                    // Unnamed index on the foreign key, named by the tooling's default convention.
                    b.HasIndex("StraptableId");
                    b.ToTable("tanks");
                });
            // Users have no timestamp or deleted_at columns and no index on username, so the model
            // does not stop two rows from sharing a username.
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
            // Relationships are declared in separate Entity blocks after every entity exists.
            // Calling Entity again with the same name configures the entity already defined above
            // rather than adding a new one.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    // Many relays to one tank, with the Relays collection on Tanks and no
                    // navigation on Relays, which is what the null argument means. The foreign key
                    // property is TanksId, mapped earlier to column tank_id, and because it is
                    // long? the relationship is optional.
                    b.HasOne("Maglink.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });
            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    // Straptables own a Details collection of StraptableDetails through
                    // StraptablesId, and no navigation points back from a detail row to its
                    // straptable.
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });
            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    // Each tank may reference one straptable through the Straptable navigation,
                    // and many tanks may share that straptable. WithMany() with no argument means
                    // Straptables keeps no collection of its tanks.
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
        }
    }
}
