/*
 * Defines an Entity Framework Core migration for a SQLite database that adds one table, sensors,
 * to the schema owned by DataContext. Up creates that table with its key and columns, and Down
 * drops it. EF runs one or the other when the database moves forward past this migration or back
 * before it. BuildTargetModel runs no SQL; it records, by entity name, every table, column, index
 * and relationship in the model once this migration is applied, so it covers far more than
 * sensors. The sensors entry in that model has to agree with what Up creates, so a change to one
 * side needs the same change on the other.
 */
namespace Valdelio.Migrations
{
    using System;
    using Valdelio.Dbsch;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    /// <summary>
    /// The DbContext attribute binds this migration to DataContext, so the tools only apply it
    /// through that context. The Migration attribute's id decides where it falls among the other
    /// migrations, and it is the value EF writes to its history table once Up has run. If the id
    /// changes, EF no longer sees this migration as applied and runs Up again. CREATE TABLE then
    /// fails because sensors already exists.
    /// </summary>
    [DbContext(typeof(DataContext))]
    [Migration("20200927231102_AddSensors")]
    public class AddSensors : Migration
    {
        /// <summary>
        /// Up touches only the sensors table: it adds no indexes and no foreign keys, and it leaves
        /// every other table alone. EF normally skips it once the history table lists its id.
        /// Running its SQL by hand against a database that already has sensors fails on the
        /// existing table name.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each member of the anonymous object becomes a column, and its name is what the
            // constraints lambda below uses (x.id). Columns given no explicit type take the SQLite
            // provider's default mapping, so long becomes INTEGER and double becomes REAL. That
            // matches the INTEGER and REAL types recorded for the same properties in
            // BuildTargetModel.
            migrationBuilder.CreateTable(
                name: "sensors",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false).Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    location_number = table.Column<long>(nullable: true),
                    serial = table.Column<string>(type: "varchar(255)", nullable: true),
                    model_description = table.Column<string>(type: "varchar(255)", nullable: true),
                    location_type = table.Column<long>(nullable: true),
                    enabled = table.Column<bool>(type: "bool", nullable: false),
                    sensor_number = table.Column<long>(nullable: true),
                    sensor_type = table.Column<long>(nullable: true),
                    sensor_description = table.Column<string>(type: "varchar(255)", nullable: true),
                    _internal = table.Column<bool>(type: "bool", name: "internal", nullable: false),
                    channel_a_position = table.Column<long>(nullable: true),
                    channel_a_threshold = table.Column<double>(nullable: true),
                    channel_a_normally_closed = table.Column<bool>(type: "bool", nullable: false),
                    channel_a_relay_number = table.Column<long>(nullable: true),
                    channel_a_relay_internal = table.Column<bool>(type: "bool", nullable: false),
                    channel_b_position = table.Column<long>(nullable: true),
                    channel_b_threshold = table.Column<double>(nullable: true),
                    channel_b_normally_closed = table.Column<bool>(type: "bool", nullable: false),
                    channel_b_relay_number = table.Column<long>(nullable: true),
                    channel_b_relay_internal = table.Column<bool>(type: "bool", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the single id column and gets the constraint name PK_sensors.
                    // Because id is also the AUTOINCREMENT column, SQLite generates it when an
                    // insert leaves it out.
                    table.PrimaryKey("PK_sensors", x => x.id);
                });
        }

        /// <summary>
        /// Down drops sensors, and every row in it goes too; EF runs it when the database is rolled
        /// back to a migration before this one. No other table in the model has a foreign key to
        /// sensors, so nothing has to be dropped or changed first.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "sensors");
        }

        /// <summary>
        /// BuildTargetModel describes the whole model as it stands once this migration is applied,
        /// not only the table Up adds. Entity types are named by string, so this metadata does not
        /// depend on the current CLR classes in Valdelio.Dbsch. Editing those classes later leaves
        /// this description unchanged. The method runs no SQL against the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "3.1.4");

            // calibrations keeps its times (calculated_on, initial_time, final_time) as bigint
            // columns read into long?, while created_at, updated_at and deleted_at are datetime
            // columns read into DateTime?. It has a straptable_id column, but no relationship to
            // straptables is declared for it in this model, so the database does not check that
            // the id exists.
            modelBuilder.Entity("Valdelio.Dbsch.Calibrations", b =>
                {
                    // Each entity with a single Id uses this same pattern. ValueGeneratedOnAdd
                    // tells EF the database produces the value. When a new entity still has Id 0,
                    // EF leaves the column out of the INSERT and reads the generated id back into
                    // the property.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // bigint and INTEGER both get integer affinity in SQLite, so calculated_on and
                    // calibration_status are stored the same way. The declared type only changes
                    // what EF records in the model, not how SQLite stores the value.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnType("bigint")
                        .HasColumnName("calculated_on");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("calibration_status");

                    b.Property<double?>("CompletedPercent")
                        .HasColumnType("REAL")
                        .HasColumnName("completed_percent");

                    // datetime has no special meaning in SQLite. EF Core's SQLite provider writes
                    // DateTime values as text, so comparisons and ordering on created_at in raw
                    // SQL work on that text form.
                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<long?>("FinalTime")
                        .HasColumnType("bigint")
                        .HasColumnName("final_time");

                    b.Property<long?>("InitialTime")
                        .HasColumnType("bigint")
                        .HasColumnName("initial_time");

                    b.Property<long?>("NumberOfCompletedSegments")
                        .HasColumnType("INTEGER")
                        .HasColumnName("number_of_completed_segments");

                    b.Property<long?>("StraptableId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("straptable_id");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    // The index on tank_number is not unique, so many calibration rows can share a
                    // tank number. It speeds up filters on that column. Calibrations has a
                    // deleted_at column but, unlike most tables here, no index on it.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_calibrations_tank_number");

                    b.ToTable("calibrations");
                });

            // contacts holds name, email and phone as varchar(255) strings with no index or
            // uniqueness rule, so two contacts may share an email. SQLite does not enforce the 255
            // length: a 300-character value is stored whole, and only a check in code would catch
            // it.
            modelBuilder.Entity("Valdelio.Dbsch.Contacts", b =>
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

                    // The deleted_at index lets queries that filter or sort on deleted_at avoid a
                    // full scan. Many tables below repeat the same index with a matching
                    // idx_<table>_deleted_at name.
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_contacts_deleted_at");

                    b.ToTable("contacts");
                });

            // countries has no timestamp columns and uses the TEXT type rather than varchar(255)
            // for its strings. In SQLite both give text affinity and neither limits length.
            modelBuilder.Entity("Valdelio.Dbsch.Countries", b =>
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

                    // The unique index has no explicit name, so EF chooses its default name for
                    // it. A second row with the same country_code is rejected: inserting code X
                    // twice makes the second INSERT fail. SQLite treats NULLs as distinct in a
                    // unique index, so several rows may still have a NULL code.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            // daily_reconciliations stores one row per tank and period. open_time and close_time
            // are bigint integers, and the opening and closing product and water figures are
            // stored in pairs. Every value column is a nullable REAL, so a missing reading is NULL
            // rather than zero, and sums in SQL skip it.
            modelBuilder.Entity("Valdelio.Dbsch.DailyReconciliations", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<double?>("Bookstock")
                        .HasColumnType("REAL")
                        .HasColumnName("bookstock");

                    b.Property<long?>("CloseTime")
                        .HasColumnType("bigint")
                        .HasColumnName("close_time");

                    b.Property<double?>("ClosingProductDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("closing_product_density");

                    b.Property<double?>("ClosingProductStock")
                        .HasColumnType("REAL")
                        .HasColumnName("closing_product_stock");

                    b.Property<double?>("ClosingProductTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("closing_product_temperature");

                    b.Property<double?>("ClosingWaterStock")
                        .HasColumnType("REAL")
                        .HasColumnName("closing_water_stock");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double?>("Deliveries")
                        .HasColumnType("REAL")
                        .HasColumnName("deliveries");

                    b.Property<double?>("Evaporation")
                        .HasColumnType("REAL")
                        .HasColumnName("evaporation");

                    // event_flag is a nullable integer. The schema puts no range or bit rule on
                    // it; whatever values the code writes are stored as given.
                    b.Property<long?>("EventFlag")
                        .HasColumnType("INTEGER")
                        .HasColumnName("event_flag");

                    b.Property<long?>("OpenTime")
                        .HasColumnType("bigint")
                        .HasColumnName("open_time");

                    b.Property<double?>("OpeningProductDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("opening_product_density");

                    b.Property<double?>("OpeningProductStock")
                        .HasColumnType("REAL")
                        .HasColumnName("opening_product_stock");

                    b.Property<double?>("OpeningProductTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("opening_product_temperature");

                    b.Property<double?>("OpeningWaterStock")
                        .HasColumnType("REAL")
                        .HasColumnName("opening_water_stock");

                    b.Property<double?>("Sale")
                        .HasColumnType("REAL")
                        .HasColumnName("sale");

                    b.Property<double?>("SaleCompensated")
                        .HasColumnType("REAL")
                        .HasColumnName("sale_compensated");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<double?>("Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("temperature");

                    b.Property<double?>("TestVend")
                        .HasColumnType("REAL")
                        .HasColumnName("test_vend");

                    b.Property<double?>("Theft")
                        .HasColumnType("REAL")
                        .HasColumnName("theft");

                    b.Property<double?>("Unaccounted")
                        .HasColumnType("REAL")
                        .HasColumnName("unaccounted");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("Water")
                        .HasColumnType("REAL")
                        .HasColumnName("water");

                    b.HasKey("Id");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_daily_reconciliations_tank_number");

                    b.ToTable("daily_reconciliations");
                });

            // deliveries records a tank's state at the start and end of a delivery. aborted is a
            // NOT NULL bool here, whereas leakages keeps a nullable one. The four delivery figures
            // that follow are also NOT NULL, so every insert must carry a number for each, even if
            // it is zero.
            modelBuilder.Entity("Valdelio.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<bool>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    // The property names differ from the column names in this table.
                    // DeliveryDensity maps to final_delivered_density, DeliveryTemperature to
                    // final_delivered_temperature and DeliveryWeight to final_delivered_weight.
                    // LINQ queries use the property names, while raw SQL must use the column
                    // names. Renaming one side does not rename the other.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_density");

                    // DeliveryNetVolume maps to final_delivered_volume_comp and is NOT NULL. The
                    // uncompensated FinalDeliveredVolume below maps to final_delivered_volume and
                    // is nullable, so a row can lack the raw figure but never the compensated one.
                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");

                    b.Property<double>("DeliveryTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_temperature");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_weight");

                    // eltano_on is a bigint, as in measurements, sales, shifts and tank_alarms.
                    // None of these tables has an index on it, so queries that filter on eltano_on
                    // read the whole table.
                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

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

                    // The initial and final tank status columns are nullable integers. No
                    // constraint ties them to a fixed set of values.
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

                    // This index is on Id, not on EltanoOn, even though its name says
                    // eltano. The same pattern recurs on measurements, sales, shifts and
                    // tank_alarms.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    // The tank_number index is not unique, so a tank may have any number of
                    // delivery rows. It serves lookups for one tank's deliveries.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            // file_records has no timestamps and no nullable columns: db_record_id,
            // file_record_id, file_type and updated must all be supplied on insert. The only index
            // is the primary key, so finding a row by db_record_id or file_record_id scans the
            // table, and nothing stops two rows from pairing the same ids.
            modelBuilder.Entity("Valdelio.Dbsch.FileRecords", b =>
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

            // hose_maps links a pump and hose to up to two tanks, each with its own offset, plus a
            // blend_ratio. Unlike sensors and tanks, enabled here is a nullable bool, so code
            // reading it has to handle NULL as well as true and false. The table has no index
            // apart from the key.
            modelBuilder.Entity("Valdelio.Dbsch.HoseMaps", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<double?>("BlendRatio")
                        .HasColumnType("REAL")
                        .HasColumnName("blend_ratio");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<bool?>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    // hose_number and pump_number are plain nullable integers. The schema neither
                    // makes the pair unique nor links them to any other table, so the same pump
                    // and hose can appear in several rows.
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

                    // tank_number_1 and tank_number_2 hold tank numbers, not ids from tanks. No
                    // relationship is declared for them, so the database does not check that such
                    // tanks exist.
                    b.Property<long?>("TankNumber1")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number_1");

                    b.Property<long?>("TankNumber2")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number_2");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.ToTable("hose_maps");
                });

            // hourly_reconciliations keeps one row per tank and period, with nullable REAL volumes
            // and variances. The duration, event_flag, tank_number and time columns are integers.
            // Only tank_number is indexed.
            modelBuilder.Entity("Valdelio.Dbsch.HourlyReconciliations", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<double?>("AverageTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("average_temperature");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double?>("DeliveriesVariance")
                        .HasColumnType("REAL")
                        .HasColumnName("deliveries_variance");

                    b.Property<long?>("Duration")
                        .HasColumnType("INTEGER")
                        .HasColumnName("duration");

                    b.Property<double?>("EvaporationVariance")
                        .HasColumnType("REAL")
                        .HasColumnName("evaporation_variance");

                    b.Property<long?>("EventFlag")
                        .HasColumnType("INTEGER")
                        .HasColumnName("event_flag");

                    b.Property<double?>("GrossProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("gross_product_volume");

                    b.Property<double?>("NetProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("net_product_volume");

                    b.Property<double?>("ProductDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("product_density");

                    b.Property<double?>("ProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("product_level");

                    b.Property<double?>("Sale")
                        .HasColumnType("REAL")
                        .HasColumnName("sale");

                    b.Property<double?>("SaleCompensated")
                        .HasColumnType("REAL")
                        .HasColumnName("sale_compensated");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<double?>("TemperatureVariance")
                        .HasColumnType("REAL")
                        .HasColumnName("temperature_variance");

                    // The column is named time and the property Time. It is a bigint, so any time
                    // value is stored as an integer, not as a datetime text.
                    b.Property<long?>("Time")
                        .HasColumnType("bigint")
                        .HasColumnName("time");

                    b.Property<double?>("UnaccountedVariance")
                        .HasColumnType("REAL")
                        .HasColumnName("unaccounted_variance");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("WaterVariance")
                        .HasColumnType("REAL")
                        .HasColumnName("water_variance");

                    b.Property<double?>("WaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("water_volume");

                    b.HasKey("Id");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_hourly_reconciliations_tank_number");

                    b.ToTable("hourly_reconciliations");
                });

            // leakages stores the start and end state of a leak check plus its outcome. aborted,
            // passed and valid are nullable bools, so each can be true, false or NULL, and code
            // must not read NULL as false. reason is a varchar(255) string.
            modelBuilder.Entity("Valdelio.Dbsch.Leakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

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

                    // leak_threshold is an integer column read as long?, while the nearby leak
                    // volumes are REAL. Any fractional threshold has to be rounded or scaled
                    // before it is written here.
                    b.Property<long?>("LeakThreshold")
                        .HasColumnType("INTEGER")
                        .HasColumnName("leak_threshold");

                    b.Property<bool?>("Passed")
                        .HasColumnType("bool")
                        .HasColumnName("passed");

                    b.Property<string>("Reason")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("reason");

                    // regression_m and regression_q are nullable REAL values with no check on
                    // their range. The schema stores whatever the computing code writes.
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

            // measurements holds one row per probe reading, with measured_on and eltano_on as
            // bigint integers. It carries both tank_id and tank_number. No relationship to tanks
            // is declared for either, so a reading can refer to a tank that no longer exists.
            modelBuilder.Entity("Valdelio.Dbsch.Measurements", b =>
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

                    // tank_id is a plain nullable integer. It is not indexed and is not a foreign
                    // key in this model, so the only index-backed tank filter on measurements is
                    // tank_number.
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

            // notifications defines named alert entries. The email, print and sms flags are NOT
            // NULL bools, so every row states each channel as on or off. key is a nullable integer
            // with no index or uniqueness rule, so two notifications may share one key.
            modelBuilder.Entity("Valdelio.Dbsch.Notifications", b =>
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

            // notifications_contacts is a pure link table: it has no Id and no generated values,
            // and both columns must be supplied. No relationship is declared from notification_id
            // to notifications or from contact_id to contacts, so the database does not check that
            // either id exists.
            modelBuilder.Entity("Valdelio.Dbsch.NotificationsContacts", b =>
                {
                    b.Property<long>("NotificationId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("notification_id");

                    b.Property<long>("ContactId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("contact_id");

                    // The composite key makes each (notification_id, contact_id) pair unique.
                    // Inserting (3, 7) twice fails on the second insert, while (3, 8) is accepted.
                    // Because notification_id comes first in the key, lookups by notification_id
                    // can use the key's index, but lookups by contact_id alone cannot.
                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

            // options stores configurable values. Each row has a group, an order, a description
            // and a json string, and the value itself goes into one of value_int, value_real,
            // value_text or value_date_time. The schema does not require exactly one of those to
            // be set, so code reading an option must pick the column that matches what it expects.
            modelBuilder.Entity("Valdelio.Dbsch.Options", b =>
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

                    // group is a reserved word in SQL. EF quotes the identifier in the SQL it
                    // generates, but hand-written SQL must write "group" in quotes or the
                    // statement fails to parse.
                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");

                    // json is declared varchar(255). SQLite does not cut longer text to that
                    // length, and nothing checks that the content is valid JSON.
                    b.Property<string>("Json")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("json");

                    // order is also a reserved SQL word, so the same quoting applies in raw SQL.
                    // The column is a nullable integer with no unique rule, so two options in a
                    // group can share an order value.
                    b.Property<long?>("Order")
                        .HasColumnType("INTEGER")
                        .HasColumnName("order");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // value_date_time in options is an INTEGER column read as long?, not a
                    // datetime column. Any date stored here is held as a number, in whatever unit
                    // the writing code uses.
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

            // product_types has no timestamps or deleted_at column. It keeps a name, a
            // compensation coefficient, a gilbarco_code and a key.
            modelBuilder.Entity("Valdelio.Dbsch.ProductTypes", b =>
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

                    // The index on key is not unique, so two product types may have the same key.
                    // A lookup by key can return more than one row, and code that expects one row
                    // has to deal with that itself.
                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

            // relays lists the relays and the trigger status each responds to. Its link to a tank
            // is declared in the relationship section near the end of this method.
            modelBuilder.Entity("Valdelio.Dbsch.Relays", b =>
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

                    // The CLR property is TanksId but the column is tank_id. That property is the
                    // foreign key in the Relays-to-Tanks relationship below, so it must keep the
                    // name TanksId in the model even though SQL sees tank_id.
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

                    // This index has no explicit name, so EF gives it its default name. It exists
                    // to serve the foreign key on tank_id.
                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            // sales holds dispensing transactions with a NOT NULL complete flag. The paired _b and
            // _c columns hold delay, error flags and time, and the times are bigint integers.
            // Volumes are nullable REALs, and meter_id and event_id are plain integers with no
            // relationship declared.
            modelBuilder.Entity("Valdelio.Dbsch.Sales", b =>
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

                    // idx_sales_open covers fueling_position alone, not complete. A query that
                    // filters on both uses the index only to narrow by fueling position, and then
                    // checks complete row by row.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            // This entry must describe the same table Up creates. Here the properties are listed
            // alphabetically, while the actual column order comes from Up. The property names are
            // in PascalCase and the column names come from HasColumnName. No index other than the
            // primary key is recorded for sensors, which matches Up.
            modelBuilder.Entity("Valdelio.Dbsch.Sensors", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // The two normally-closed and two relay-internal flags are declared as bool,
                    // not bool?, matching their NOT NULL columns in Up. Thresholds, positions and
                    // relay numbers are nullable, matching Up as well.
                    b.Property<bool>("ChannelANormallyClosed")
                        .HasColumnType("bool")
                        .HasColumnName("channel_a_normally_closed");

                    b.Property<long?>("ChannelAPosition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("channel_a_position");

                    b.Property<bool>("ChannelARelayInternal")
                        .HasColumnType("bool")
                        .HasColumnName("channel_a_relay_internal");

                    b.Property<long?>("ChannelARelayNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("channel_a_relay_number");

                    b.Property<double?>("ChannelAThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("channel_a_threshold");

                    b.Property<bool>("ChannelBNormallyClosed")
                        .HasColumnType("bool")
                        .HasColumnName("channel_b_normally_closed");

                    b.Property<long?>("ChannelBPosition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("channel_b_position");

                    b.Property<bool>("ChannelBRelayInternal")
                        .HasColumnType("bool")
                        .HasColumnName("channel_b_relay_internal");

                    b.Property<long?>("ChannelBRelayNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("channel_b_relay_number");

                    b.Property<double?>("ChannelBThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("channel_b_threshold");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    // The property Internal maps to the column internal, the same column Up
                    // declared through the _internal member. The CLR property name and the SQL
                    // name are therefore set in two different places.
                    b.Property<bool>("Internal")
                        .HasColumnType("bool")
                        .HasColumnName("internal");

                    b.Property<long?>("LocationNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("location_number");

                    b.Property<long?>("LocationType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("location_type");

                    b.Property<string>("ModelDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("model_description");

                    b.Property<string>("SensorDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("sensor_description");

                    b.Property<long?>("SensorNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sensor_number");

                    b.Property<long?>("SensorType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sensor_type");

                    b.Property<string>("Serial")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("serial");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.ToTable("sensors");
                });

            // settings has the same general shape as options but uses a string key instead of a
            // json column and an order. key is not indexed and not unique, so finding a setting by
            // key scans the table, and two rows may share a key.
            modelBuilder.Entity("Valdelio.Dbsch.Settings", b =>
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

                    // group is again a reserved SQL word; raw SQL has to quote it.
                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");

                    b.Property<string>("Key")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("key");

                    b.Property<long?>("Sequence")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sequence");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // Unlike options, value_date_time here is a datetime column read as DateTime?,
                    // so the provider stores it as text rather than as a number.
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

            // shifts stores tank state at the start and end of a shift, including ullage and
            // product weight. It has a deleted_at column but no deleted_at index, so filters on
            // that column scan the table.
            modelBuilder.Entity("Valdelio.Dbsch.Shifts", b =>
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

                    // FinalDeliveryVolume maps to final_delivered_volume, and
                    // FinalDeliveryVolumeComp to final_delivered_volume_comp. The property says
                    // Delivery while the column says delivered, so raw SQL must use the column
                    // spelling.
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

                    b.Property<double?>("FinalProductWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_weight");

                    b.Property<double?>("FinalTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_temperature");

                    b.Property<long?>("FinalTime")
                        .HasColumnType("bigint")
                        .HasColumnName("final_time");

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

                    b.HasKey("Id");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            // spoolers holds outgoing messages with a subject, an email address and a body. body
            // is TEXT while subject and email are varchar(255); in SQLite both are unbounded text.
            // method is a NOT NULL integer, so every queued row must carry one.
            modelBuilder.Entity("Valdelio.Dbsch.Spoolers", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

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

                    b.Property<long>("Method")
                        .HasColumnType("INTEGER")
                        .HasColumnName("method");

                    b.Property<string>("Subject")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("subject");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // valid is a NOT NULL bigint read as long, not a bool. Any integer can be
                    // stored, and the schema gives it no fixed set of values.
                    b.Property<long>("Valid")
                        .HasColumnType("bigint")
                        .HasColumnName("valid");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            // straptable_details holds the rows of one strapping table, each pairing a level and a
            // volume in both imported units and millimetres and litres. Its link to the parent
            // straptable is declared in the relationship section near the end of this method.
            modelBuilder.Entity("Valdelio.Dbsch.StraptableDetails", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<long?>("AverageCalibration")
                        .HasColumnType("INTEGER")
                        .HasColumnName("average_calibration");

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

                    // The property is StraptablesId but the column is straptable_id. That property
                    // is the foreign key in the relationship to Straptables below, so the model
                    // name must stay StraptablesId.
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

                    // idx_straptable_details indexes straptable_id, so loading all detail rows of
                    // one strapping table does not scan the whole table.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            // straptables describes an uploaded strapping file: its filename, upload time, field
            // and decimal separators, and level and volume units. All of these except filename are
            // integers. uploaded_on is INTEGER read as long?, not a datetime.
            modelBuilder.Entity("Valdelio.Dbsch.Straptables", b =>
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

            // tank_alarms copies the shape of measurements and adds ack_status plus
            // probe_status_set and probe_status_clear. It carries tank_id and tank_number as plain
            // columns with no relationship to tanks declared.
            modelBuilder.Entity("Valdelio.Dbsch.TankAlarms", b =>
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

                    // probe_status_clear and probe_status_set are NOT NULL, unlike probe_status
                    // itself, so each alarm row must state both values, even if they are zero.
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

            // tank_groups stores a number and a description for each group. group_number is not
            // unique at the database level, so two groups can share one number.
            modelBuilder.Entity("Valdelio.Dbsch.TankGroups", b =>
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

            // tanks holds per-tank configuration: alarm levels, delivery and leak thresholds,
            // calibration settings, offsets and capacity. Of all these, only
            // auto_calibration_enabled and enabled are NOT NULL; every other setting may be NULL,
            // and code reading it has to handle that case.
            modelBuilder.Entity("Valdelio.Dbsch.Tanks", b =>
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

                    b.Property<bool>("AutoCalibrationEnabled")
                        .HasColumnType("bool")
                        .HasColumnName("auto_calibration_enabled");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double?>("DeliveryEnding")
                        .HasColumnType("REAL")
                        .HasColumnName("delivery_ending");

                    b.Property<double?>("DeliveryStarting")
                        .HasColumnType("REAL")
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

                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<double?>("EvaporationFactor")
                        .HasColumnType("REAL")
                        .HasColumnName("evaporation_factor");

                    // The calibration segment and cycle settings are nullable integers. The schema
                    // does not check that low_calibration_segment is at or below
                    // high_calibration_segment, or that either fits within
                    // number_of_calibration_segments.
                    b.Property<long?>("HighCalibrationSegment")
                        .HasColumnType("INTEGER")
                        .HasColumnName("high_calibration_segment");

                    b.Property<double?>("LossesAlarmThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("losses_alarm_threshold");

                    b.Property<long?>("LossesAverageTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("losses_average_time");

                    b.Property<double?>("LossesWarningThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("losses_warning_threshold");

                    b.Property<long?>("LowCalibrationSegment")
                        .HasColumnType("INTEGER")
                        .HasColumnName("low_calibration_segment");

                    b.Property<long?>("MaxCalibrationCycles")
                        .HasColumnType("INTEGER")
                        .HasColumnName("max_calibration_cycles");

                    b.Property<double?>("MaxLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("max_level");

                    b.Property<double?>("MaxVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("max_volume");

                    b.Property<long?>("NumberOfCalibrationSegments")
                        .HasColumnType("INTEGER")
                        .HasColumnName("number_of_calibration_segments");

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

                    b.Property<long?>("RequiredCalibrationCycles")
                        .HasColumnType("INTEGER")
                        .HasColumnName("required_calibration_cycles");

                    b.Property<string>("Serial")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("serial");

                    b.Property<long?>("StableDeliveryTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("stable_delivery_time");

                    b.Property<double?>("StaticLeakageThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("static_leakage_threshold");

                    // straptable_id is the foreign key for the Straptable navigation declared in
                    // the relationship section near the end of this method. It is nullable, so a
                    // tank can exist without a strapping table.
                    b.Property<long?>("StraptableId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("straptable_id");

                    b.Property<string>("TankDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("tank_description");

                    // tank_group is a nullable integer with no relationship to tank_groups
                    // declared, so the database does not check that the group exists.
                    b.Property<long?>("TankGroup")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_group");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<double?>("TestVendThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("test_vend_threshold");

                    b.Property<double?>("TheftThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("theft_threshold");

                    b.Property<double?>("UnaccountedDailyAlarmThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("unaccounted_daily_alarm_threshold");

                    b.Property<double?>("UnexpectedSaleThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("unexpected_sale_threshold");

                    b.Property<long?>("UnstableDeliveryTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("unstable_delivery_time");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<long?>("VaporRecoveryType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("vapor_recovery_type");

                    b.Property<double?>("WaterMinFloatLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("water_min_float_level");

                    b.Property<long?>("WorkingCapacity")
                        .HasColumnType("INTEGER")
                        .HasColumnName("working_capacity");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_tanks_deleted_at");

                    // This unnamed index on straptable_id serves the foreign key to straptables.
                    // EF gives it its default name.
                    b.HasIndex("StraptableId");

                    b.ToTable("tanks");
                });

            // users stores a username, password and token as varchar(255) strings, plus two NOT
            // NULL admin flags. username has no index and no uniqueness rule, so the schema allows
            // two users with the same name. Lookups by username scan the table.
            modelBuilder.Entity("Valdelio.Dbsch.Users", b =>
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

            // The relationships come after every entity is defined. Calling Entity again with the
            // same name returns the builder already created above rather than a new one. Relays
            // gets no navigation to its tank (the null argument), while Tanks gains a Relays
            // collection. Because TanksId is nullable, a relay may exist with no tank.
            modelBuilder.Entity("Valdelio.Dbsch.Relays", b =>
                {
                    b.HasOne("Valdelio.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            // Each straptable owns a Details collection of straptable_details rows, joined on
            // StraptablesId, or straptable_id in SQL. The detail side has no navigation back to
            // its parent, and since the key is nullable, a detail row may have no parent.
            modelBuilder.Entity("Valdelio.Dbsch.StraptableDetails", b =>
                {
                    b.HasOne("Valdelio.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            // Each tank has an optional Straptable navigation through StraptableId. WithMany()
            // with no name means Straptables has no collection of tanks, so getting from a
            // straptable to its tanks needs a query on tanks.straptable_id. Several tanks may
            // point at the same straptable.
            modelBuilder.Entity("Valdelio.Dbsch.Tanks", b =>
                {
                    b.HasOne("Valdelio.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
