/*
 * Adds a hose_maps table to a SQLite database through Entity Framework Core and records the full
 * model that the database should match once that table exists. Up creates the table with an
 * auto-incrementing id primary key and nullable data columns, and Down drops it again, so the two
 * must stay mirror images. BuildTargetModel rebuilds, entity by entity and by string name, every
 * table, column type, key, index and relationship of the model. EF can then compare this model
 * with later model changes. Properties go first, then keys and indexes, then the table name, and
 * the relationships are declared last in separate blocks.
 */
using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Valdelio.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to DataContext, and the Migration attribute
    /// supplies the id that EF sorts migrations by and writes into its history table once Up
    /// succeeds. Changing the id string makes EF treat this as a different, unapplied migration.
    /// </summary>
    [DbContext(typeof(DataContext))]
    [Migration("20200902164957_AddHoseMaps")]
    public class AddHoseMaps : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this id. It only creates hose_maps and
        /// touches no other table, so rows in the other tables are left as they are.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column except id is nullable, so a row holding only the generated id is valid.
            // Columns without an explicit type get the provider's default store type for their CLR
            // type, which BuildTargetModel records as INTEGER for long and REAL for double. The
            // table name must match the ToTable("hose_maps") call in the target model, or the next
            // model diff would see a rename.
            migrationBuilder.CreateTable(
                name: "hose_maps",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    hose_number = table.Column<long>(nullable: true),
                    pump_number = table.Column<long>(nullable: true),
                    tank_number_1 = table.Column<long>(nullable: true),
                    tank_number_2 = table.Column<long>(nullable: true),
                    blend_ratio = table.Column<double>(nullable: true),
                    offset_1 = table.Column<double>(nullable: true),
                    offset_2 = table.Column<double>(nullable: true),
                    enabled = table.Column<bool>(type: "bool", nullable: true)
                },
                constraints: table =>
                {
                    // The key constraint gets the explicit name PK_hose_maps. No other index or
                    // constraint is created, so nothing in the database stops two rows from
                    // holding the same hose or pump number.
                    table.PrimaryKey("PK_hose_maps", x => x.id);
                });
        }

        /// <summary>
        /// Runs when the database is rolled back to before this migration. It must undo exactly
        /// what Up did and nothing more.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every hose map row along with it. Rolling back and then
            // re-applying the migration gives an empty table whose ids start over.
            migrationBuilder.DropTable(
                name: "hose_maps");
        }

        /// <summary>
        /// Describes the whole model as it stands after Up, and EF exposes it as this migration's
        /// target model. Entities are named by string, so the model builds from these strings alone
        /// without resolving the entity classes. Each property line fixes the CLR type, the store
        /// type and the column name, and the property name and the column name do not always follow
        /// the same pattern.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Maps contacts. Any later Entity call with this same name string configures this same
            // entity type rather than a new one.
            modelBuilder.Entity("Maglink.Dbsch.Contacts", b =>
                {
                    // A long key with ValueGeneratedOnAdd leaves the value to the database.
                    // Inserting an entity whose Id is still 0 lets SQLite assign the next rowid,
                    // and EF then reads that value back into the entity.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // Nullable DateTime properties map to the datetime store type. A row saved
                    // without setting them keeps NULL rather than DateTime.MinValue.
                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    // SQLite gives a column the type affinity of its declared type but does not
                    // enforce the 255 length of varchar(255). Longer strings are stored whole
                    // unless code elsewhere checks them.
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

                    // A single-column primary key on Id. EF uses it to track and update the row.
                    b.HasKey("Id");

                    // The index gets an explicit name, so the name the model expects does not
                    // depend on EF's naming convention. It lets queries that filter on deleted_at
                    // use the index.
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_contacts_deleted_at");

                    // Binds the entity to the contacts table. Raw SQL must use this table name and
                    // the snake_case column names, not the property names.
                    b.ToTable("contacts");

                });

            // Maps countries, which has no created_at, updated_at or deleted_at columns, unlike
            // most tables in this model.
            modelBuilder.Entity("Maglink.Dbsch.Countries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // Both country columns use the TEXT store type instead of varchar(255) and are
                    // nullable strings.
                    b.Property<string>("CountryCode")
                        .HasColumnType("TEXT")
                        .HasColumnName("country_code");

                    b.Property<string>("CountryDesc")
                        .HasColumnType("TEXT")
                        .HasColumnName("country_desc");

                    b.HasKey("Id");

                    // A unique index with no explicit name, so EF derives its name. Inserting a
                    // second row with an existing country_code fails. SQLite treats NULLs as
                    // distinct in unique indexes, so several rows with a NULL code are still
                    // accepted.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");

                });

            // Maps deliveries. The property names often differ from the column names, for example
            // DeliveryDensity is stored in final_delivered_density, so LINQ queries and raw SQL
            // name the same value differently.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // A non-nullable bool makes the column NOT NULL. A new entity that never sets
                    // Aborted is saved with false, because EF sends the CLR default.
                    b.Property<bool>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    // DeliveryDensity, DeliveryNetVolume, DeliveryTemperature and DeliveryWeight
                    // are non-nullable doubles, so they are saved as 0 when never set. The Initial
                    // and Final readings below are nullable and stay NULL instead.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_density");

                    // DeliveryNetVolume is stored in final_delivered_volume_comp, while
                    // FinalDeliveredVolume below is stored in final_delivered_volume. The two
                    // differ in nullability as well as in name.
                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");

                    b.Property<double>("DeliveryTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_temperature");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_weight");

                    // The time columns stored as bigint, such as eltano_on, initial_time and
                    // final_time, hold integer values. They are separate from the datetime audit
                    // columns.
                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    // Nullable, unlike DeliveryNetVolume above. A delivery row can have its
                    // compensated final volume without this uncompensated one.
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

                    // Status values are whole numbers held as nullable long in INTEGER columns.
                    // This model does not restrict which numbers may appear.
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

                    // The Initial* columns mirror the Final* columns field for field: product and
                    // water level and volume, compensated product volume, temperature, tank status
                    // and time. Code that fills one set usually needs the matching column in the
                    // other.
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

                    // tank_number is a plain nullable column. This model declares no relationship
                    // from deliveries to tanks, so the database does not check that the tank
                    // exists.
                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    // Speeds up filtering on deleted_at in deliveries, as in the other tables that
                    // carry this named index.
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_deliveries_deleted_at");

                    // This named index covers only the Id column, which the primary key already
                    // orders.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    // Non-unique, so many deliveries can share a tank number. It helps per-tank
                    // lookups.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");

                });

            // Maps file_records. Every column is non-nullable and there are no audit timestamp
            // columns. Apart from the key there is no index, so looking up by db_record_id or
            // file_record_id scans the table.
            modelBuilder.Entity("Maglink.Dbsch.FileRecords", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // Unlike Id, this column, file_record_id and file_type have no value
                    // generation, so the caller must set them before saving.
                    b.Property<long>("DbRecordId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("db_record_id");

                    b.Property<long>("FileRecordId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("file_record_id");

                    b.Property<long>("FileType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("file_type");

                    // A NOT NULL flag that is saved as false when never set.
                    b.Property<bool>("Updated")
                        .HasColumnType("bool")
                        .HasColumnName("updated");

                    b.HasKey("Id");

                    b.ToTable("file_records");

                });

            // Maps hose_maps, and must agree with the columns Up creates. If a column is added
            // here without a matching migration step, the next migration diff will generate one.
            modelBuilder.Entity("Maglink.Dbsch.HoseMaps", b =>
                {
                    // Up adds the Sqlite:Autoincrement annotation to this column. In SQLite,
                    // AUTOINCREMENT keeps ids of deleted rows from being handed out again, unlike
                    // a plain rowid key.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // BlendRatio, Offset1 and Offset2 are nullable doubles stored as REAL, which
                    // matches the default type Up gets for them.
                    b.Property<double?>("BlendRatio")
                        .HasColumnType("REAL")
                        .HasColumnName("blend_ratio");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    // Nullable here, so a hose map can be true, false or NULL. The Enabled flag of
                    // Tanks is a non-nullable bool and cannot be NULL.
                    b.Property<bool?>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    // HoseNumber and PumpNumber have no unique index, so the database accepts
                    // several rows with the same hose and pump pair.
                    b.Property<long?>("HoseNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("hose_number");

                    b.Property<double?>("Offset1")
                        .HasColumnType("REAL")
                        .HasColumnName("offset_1");

                    b.Property<double?>("Offset2")
                        .HasColumnType("REAL")
                        .HasColumnName("offset_2");

                    b.Property<long?>("PumpNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("pump_number");

                    // TankNumber1 and TankNumber2 are plain nullable numbers. No relationship to
                    // tanks is declared, so they are not checked against existing tanks.
                    b.Property<long?>("TankNumber1")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number_1");

                    b.Property<long?>("TankNumber2")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number_2");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // The primary key is the only index on this table.
                    b.HasKey("Id");

                    b.ToTable("hose_maps");

                });

            // Maps leakages, which holds Initial and Final readings like deliveries and adds
            // result columns such as hourly_leakage, passed, valid and reason.
            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // Here Aborted is nullable, while in deliveries it is a NOT NULL bool. Code
                    // that treats the two alike must handle NULL for leakages.
                    b.Property<bool?>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    // The only leakage-specific volume column. It sits alongside the Initial and
                    // Final level and volume readings.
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

                    // A nullable REAL. Rows saved before it is set keep NULL.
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

                    // LeakThreshold is a nullable whole number (INTEGER), while
                    // StaticLeakageThreshold in tanks is a REAL. A fractional value assigned in
                    // code cannot be held in this long property.
                    b.Property<long?>("LeakThreshold")
                        .HasColumnType("INTEGER")
                        .HasColumnName("leak_threshold");

                    b.Property<bool?>("Passed")
                        .HasColumnType("bool")
                        .HasColumnName("passed");

                    // Free text limited in name only to 255 characters, since SQLite does not
                    // enforce the length.
                    b.Property<string>("Reason")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("reason");

                    // RegressionM and RegressionQ are a pair of nullable REAL columns stored with
                    // each leakage row.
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

                    // Passed and Valid are both nullable, so each can be true, false or unknown.
                    b.Property<bool?>("Valid")
                        .HasColumnType("bool")
                        .HasColumnName("valid");

                    b.HasKey("Id");

                    // Leakages have deleted_at and tank_number indexes but, unlike deliveries, no
                    // named index on Id.
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_leakages_deleted_at");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");

                });

            // Maps measurements. It holds one set of product, water, density and temperature
            // readings per row rather than Initial/Final pairs.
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

                    // Density, DensityComp and DensityLevel are independent nullable REAL columns.
                    // Nothing in the model derives one from another.
                    b.Property<double?>("Density")
                        .HasColumnType("REAL")
                        .HasColumnName("density");

                    b.Property<double?>("DensityComp")
                        .HasColumnType("REAL")
                        .HasColumnName("density_comp");

                    b.Property<double?>("DensityLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("density_level");

                    // EltanoOn and MeasuredOn are integer values in bigint columns. Because SQLite
                    // gives any declared type containing INT integer affinity, bigint and INTEGER
                    // store the same way.
                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnType("bigint")
                        .HasColumnName("measured_on");

                    // A whole-number status, nullable, with no constraint on its values.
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

                    // Both tank_id and tank_number are stored, and neither is tied to tanks by a
                    // relationship in this model, so they can disagree with each other.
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

                    // A named index that covers only Id, like the matching ones on deliveries,
                    // sales, shifts and tank_alarms.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_measurements_eltano");

                    // Non-unique tank_number index for per-tank measurement queries.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_measurements_tank_number");

                    b.ToTable("measurements");

                });

            // Maps notifications. Each row carries a name, a numeric key and three
            // delivery-channel flags.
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

                    // Email, Print and Sms are NOT NULL bools. Each defaults to false when an
                    // entity is saved without setting it.
                    b.Property<bool>("Email")
                        .HasColumnType("bool")
                        .HasColumnName("email");

                    // A nullable numeric Key with no index, unlike the string Key of settings.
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

            // Maps notifications_contacts, a link table with no Id, no audit columns and no
            // relationship declared in this model.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    // Neither key column is generated, so both must be set before saving. With
                    // long properties, forgetting one saves 0.
                    b.Property<long>("NotificationId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("notification_id");

                    b.Property<long>("ContactId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("contact_id");

                    // A composite key on both columns, in this order. Saving the pair (3, 7) twice
                    // is rejected as a duplicate key, while (3, 8) and (4, 7) are separate rows.
                    // EF tracks one entity per pair, so attaching a second instance with the same
                    // pair fails.
                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");

                });

            // Maps options, which keeps one value per row in whichever typed value_* column fits.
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

                    // group and order are SQL keywords. EF quotes identifiers in the SQL it
                    // generates, but raw SQL against this table must quote them too.
                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");

                    // JSON text is stored as a plain varchar(255) string, and the database does
                    // not check its format.
                    b.Property<string>("Json")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("json");

                    b.Property<long?>("Order")
                        .HasColumnType("INTEGER")
                        .HasColumnName("order");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // ValueDateTime here is a nullable long in an INTEGER column, whereas the
                    // same-named property in settings is a DateTime? in a datetime column. Values
                    // cannot be copied between the two without converting them.
                    b.Property<long?>("ValueDateTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("value_date_time");

                    // ValueInt, ValueReal and ValueText are separate nullable columns. Nothing
                    // stops several of them from being filled on one row.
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

            // Maps product_types, with no audit timestamps and no deleted_at.
            modelBuilder.Entity("Maglink.Dbsch.ProductTypes", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // A nullable REAL coefficient stored per product type.
                    b.Property<double?>("CoeffComp")
                        .HasColumnType("REAL")
                        .HasColumnName("coeff_comp");

                    b.Property<long?>("GilbarcoCode")
                        .HasColumnType("INTEGER")
                        .HasColumnName("gilbarco_code");

                    // The key index is named but not unique, so two product types may share a Key.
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

            // Maps relays. Its link to tanks is declared in the relationship block near the end of
            // the method.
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

                    // A NOT NULL flag, false when never set.
                    b.Property<bool>("Internal")
                        .HasColumnType("bool")
                        .HasColumnName("internal");

                    // RelayNumber and TriggerStatus are nullable whole numbers with no index or
                    // uniqueness rule.
                    b.Property<long?>("RelayNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("relay_number");

                    // The property is TanksId but the column is tank_id. It serves as the foreign
                    // key of the Relays-to-Tanks relationship declared below.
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

                    // An index on the foreign key column with no explicit name, so EF derives the
                    // name. Lookups of the relays of one tank can use it.
                    b.HasIndex("TanksId");

                    b.ToTable("relays");

                });

            // Maps sales. Several values come in pairs with B and C suffixes (delay, error flags,
            // time), each stored in its own nullable column.
            modelBuilder.Entity("Maglink.Dbsch.Sales", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // A NOT NULL bool, saved as false until set.
                    b.Property<bool>("Complete")
                        .HasColumnType("bool")
                        .HasColumnName("complete");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    // CumulativeVolume and TransactionVolume are separate nullable REAL columns.
                    // The model keeps no rule linking them.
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

                    // The error flags are whole numbers. The model gives them no meaning beyond
                    // that.
                    b.Property<long?>("ErrorsFlagsB")
                        .HasColumnType("INTEGER")
                        .HasColumnName("errors_flags_b");

                    b.Property<long?>("ErrorsFlagsC")
                        .HasColumnType("INTEGER")
                        .HasColumnName("errors_flags_c");

                    // EventId, FuelingPosition and MeterId are plain nullable numbers, and only
                    // fueling_position is indexed.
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

                    // TimeB and TimeC are bigint integer columns, separate from the datetime audit
                    // columns.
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

                    // The index named idx_sales_open is on fueling_position alone and is not
                    // unique, so many sales may share one position. It does not filter on
                    // Complete.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    // Covers only Id, like the other indexes named with the eltano suffix.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");

                });

            // Maps settings, which like options stores one value per row across typed value_*
            // columns.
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

                    // Key is a string here, stored as varchar(255). Without a unique index, two
                    // settings rows can carry the same key, and a lookup by key may find several.
                    b.Property<string>("Key")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("key");

                    // A nullable sequence number with no index. Ordering by it puts NULLs
                    // together.
                    b.Property<long?>("Sequence")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sequence");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // Unlike options, this ValueDateTime is a real DateTime? in a datetime column.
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

            // Maps shifts, which holds Initial and Final readings per tank, including weight and
            // ullage columns not found in deliveries.
            modelBuilder.Entity("Maglink.Dbsch.Shifts", b =>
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

                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    // Property and column names differ: FinalDeliveryVolume is stored in
                    // final_delivered_volume, and FinalDeliveryVolumeComp in
                    // final_delivered_volume_comp.
                    b.Property<double?>("FinalDeliveryVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume");

                    b.Property<double?>("FinalDeliveryVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");

                    b.Property<double?>("FinalProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_level");

                    b.Property<double?>("FinalProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_volume");

                    b.Property<double?>("FinalProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_volume_comp");

                    // FinalProductWeight and InitialProductWeight are nullable REALs, unlike the
                    // non-nullable DeliveryWeight of deliveries.
                    b.Property<double?>("FinalProductWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_weight");

                    b.Property<double?>("FinalTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_temperature");

                    b.Property<long?>("FinalTime")
                        .HasColumnType("bigint")
                        .HasColumnName("final_time");

                    // FinalUllage and InitialUllage are nullable REAL columns stored alongside the
                    // level readings.
                    b.Property<double?>("FinalUllage")
                        .HasColumnType("REAL")
                        .HasColumnName("final_ullage");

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

                    b.Property<double?>("InitialProductWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_weight");

                    b.Property<double?>("InitialTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_temperature");

                    b.Property<long?>("InitialTime")
                        .HasColumnType("bigint")
                        .HasColumnName("initial_time");

                    b.Property<double?>("InitialUllage")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_ullage");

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

                    // Shifts has a deleted_at property but declares no deleted_at index, unlike
                    // most tables here. Its only extra indexes are on Id and tank_number.
                    b.HasKey("Id");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");

                });

            // Maps spoolers, whose rows hold an email, subject, body, method and valid marker.
            modelBuilder.Entity("Maglink.Dbsch.Spoolers", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // The body uses TEXT while email and subject use varchar(255). In SQLite both
                    // get text affinity and neither has its length checked.
                    b.Property<string>("Body")
                        .HasColumnType("TEXT")
                        .HasColumnName("body");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Email")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("email");

                    // Method is a non-nullable long, saved as 0 when never set.
                    b.Property<long>("Method")
                        .HasColumnType("INTEGER")
                        .HasColumnName("method");

                    b.Property<string>("Subject")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("subject");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // Valid here is a non-nullable long in a bigint column, not the bool used by
                    // the valid column of leakages. Code must compare numbers, not true or false.
                    b.Property<long>("Valid")
                        .HasColumnType("bigint")
                        .HasColumnName("valid");

                    // The primary key is the only index on this table.
                    b.HasKey("Id");

                    b.ToTable("spoolers");

                });

            // Maps straptable_details, the rows that belong to one straptable through
            // straptable_id.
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

                    // Each row stores values twice: in an import unit (diff, level and volume) and
                    // in fixed units (level_mm, diff_lt and volume_lt). The model keeps both as
                    // nullable REALs and does not derive one from the other.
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

                    // The property StraptablesId maps to column straptable_id and is the foreign
                    // key of the relationship to Straptables declared at the end.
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

                    // A named, non-unique index on the foreign key, so loading all details of one
                    // straptable can avoid a full scan.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");

                });

            // Maps straptables. This entity has a Details collection from the StraptableDetails
            // relationship and is referenced by Tanks through StraptableId.
            modelBuilder.Entity("Maglink.Dbsch.Straptables", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    // DecimalSeparator and FieldSeparator are stored as whole numbers, not
                    // characters, so code reading them must convert them.
                    b.Property<long?>("DecimalSeparator")
                        .HasColumnType("INTEGER")
                        .HasColumnName("decimal_separator");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<long?>("FieldSeparator")
                        .HasColumnType("INTEGER")
                        .HasColumnName("field_separator");

                    // The filename is a nullable string with no uniqueness rule.
                    b.Property<string>("Filename")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("filename");

                    b.Property<long?>("LevelUnit")
                        .HasColumnType("INTEGER")
                        .HasColumnName("level_unit");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // UploadedOn is declared INTEGER rather than bigint. In SQLite both get
                    // integer affinity and hold the same 64-bit values.
                    b.Property<long?>("UploadedOn")
                        .HasColumnType("INTEGER")
                        .HasColumnName("uploaded_on");

                    b.Property<long?>("VolumeUnit")
                        .HasColumnType("INTEGER")
                        .HasColumnName("volume_unit");

                    b.HasKey("Id");

                    b.ToTable("straptables");

                });

            // Maps tank_alarms, which repeats the reading columns of measurements and adds
            // ack_status and probe status set and clear values.
            modelBuilder.Entity("Maglink.Dbsch.TankAlarms", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // A nullable whole-number acknowledgement status with no index.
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

                    // ProbeStatusClear and ProbeStatusSet are non-nullable longs, saved as 0 when
                    // never set, while ProbeStatus itself is nullable.
                    b.Property<long>("ProbeStatusClear")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_status_clear");

                    b.Property<long>("ProbeStatusSet")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_status_set");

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

                    // TemperatureComp here is a long in an INTEGER column, whereas measurements
                    // stores TemperatureComp as a REAL. A fractional value cannot be assigned to
                    // this long property.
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

                    // Covers only Id, as in the other tables with an eltano-suffixed index.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_tank_alarms_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tank_alarms_tank_number");

                    b.ToTable("tank_alarms");

                });

            // Maps tank_groups, with a group number and a description per row.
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

                    // GroupNumber has no unique index. The TankGroup column of tanks is a plain
                    // number with no relationship to this table.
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

            // Maps tanks, holding per-tank configuration: alarm levels, offsets, capacities,
            // thresholds, manual density values and the straptable link.
            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // The four Aef columns are independent nullable REALs, one inner and one outer
                    // value for each of T1 and T2.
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

                    // The alarm levels H, HH, L, LL and water are separate nullable REALs. The
                    // model does not enforce any order between them, such as LL below L.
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

                    // Stored as a varchar(255) string rather than a bool, so code reading it must
                    // parse the text.
                    b.Property<string>("AutoCalibrationEnabled")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("auto_calibration_enabled");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    // DeliveryEnding and DeliveryStarting are whole numbers, while
                    // DeliveryThreshold is a REAL.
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

                    // Non-nullable here, unlike the nullable Enabled of hose_maps. A new tank
                    // saved without setting it is stored as disabled (false).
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

                    // The foreign key behind the Straptable navigation declared at the end. Being
                    // nullable, a tank may have no straptable.
                    b.Property<long?>("StraptableId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("straptable_id");

                    b.Property<string>("TankDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("tank_description");

                    b.Property<long?>("TankGroup")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_group");

                    // Tanks has no index and no uniqueness rule on tank_number, so two tank rows
                    // can share a number even though other tables refer to tanks by number.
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

                    // An index on the foreign key with an EF-derived name.
                    b.HasIndex("StraptableId");

                    b.ToTable("tanks");

                });

            // Maps users, with no audit timestamps and no deleted_at.
            modelBuilder.Entity("Maglink.Dbsch.Users", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // IsAdmin and IsSuperAdmin are separate NOT NULL flags. The model does not tie
                    // one to the other.
                    b.Property<bool>("IsAdmin")
                        .HasColumnType("bool")
                        .HasColumnName("is_admin");

                    b.Property<bool>("IsSuperAdmin")
                        .HasColumnType("bool")
                        .HasColumnName("is_super_admin");

                    // Password and Token are plain nullable varchar(255) strings in the model.
                    // Nothing here limits or transforms their contents.
                    b.Property<string>("Password")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("password");

                    b.Property<string>("Token")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("token");

                    // Without a unique index on username, the database itself does not reject two
                    // users with the same name.
                    b.Property<string>("Username")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("username");

                    // The primary key is the only index on this table.
                    b.HasKey("Id");

                    b.ToTable("users");

                });

            // Reopens the Relays entity by the same name string to add its relationship after all
            // entities exist. This order lets each HasOne refer to an entity that is already
            // defined.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    // Each relay points to at most one tank through TanksId, and Tanks gets a
                    // Relays collection. The Relays side has no navigation (null). The foreign key
                    // is nullable, so a relay with no tank is allowed, and with no OnDelete given,
                    // EF's default for optional relationships applies.
                    b.HasOne("Maglink.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    // Gives Straptables its Details collection, keyed by StraptablesId. The
                    // details side has no navigation back to its straptable.
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    // Tanks gets a Straptable reference navigation, while WithMany() gives
                    // Straptables no collection of tanks. Loading a straptable therefore cannot
                    // reach its tanks through a navigation, only by querying tanks on
                    // StraptableId.
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
