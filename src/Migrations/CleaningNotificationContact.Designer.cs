using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Valdelio.Migrations
{
    public partial class CleaningNotificationContact : Migration
    {
        /// <summary>
        /// Describes the model as it stands once this migration has run. EF Core compares this
        /// snapshot with the current DbContext model to decide what the next migration must change.
        /// Editing it by hand changes what later migrations generate, not the live database. Keep
        /// it in step with the migration's Up and Down methods.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core version that generated the snapshot. The tooling reads it, but
            // it has no effect on the tables or columns.
            modelBuilder.HasAnnotation("ProductVersion", "3.1.4");

            // Entity types are named by string rather than by CLR type, so the snapshot still
            // compiles if a class is renamed or removed. The string must equal the full type name
            // or EF treats the entity as new.
            modelBuilder.Entity("Maglink.Dbsch.Calibrations", b =>
                {
                    // Every entity uses a long key on a column typed INTEGER. In SQLite an INTEGER
                    // PRIMARY KEY is the rowid alias, so ValueGeneratedOnAdd lets the database
                    // assign the id on insert. Leave Id at 0 on new entities: a non-zero value is
                    // sent as an explicit key and fails if that id is already taken.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Times stored as long in columns typed bigint or INTEGER hold plain numbers
                    // rather than DateTime. Both type names give integer affinity in SQLite, so
                    // the two spellings store and compare the same way. Keep the same unit when
                    // comparing these with the datetime audit columns.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnName("calculated_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnName("calibration_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("CompletedPercent")
                        .HasColumnName("completed_percent")
                        .HasColumnType("REAL");

                    // CreatedAt, UpdatedAt and DeletedAt are nullable on every table, so the
                    // database never requires them. The "datetime" type name gives numeric
                    // affinity in SQLite, but the EF Core SQLite provider writes DateTime values
                    // as text. Queries that compare these columns in raw SQL work on that text
                    // form.
                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("FinalTime")
                        .HasColumnName("final_time")
                        .HasColumnType("bigint");

                    b.Property<long?>("InitialTime")
                        .HasColumnName("initial_time")
                        .HasColumnType("bigint");

                    b.Property<long?>("NumberOfCompletedSegments")
                        .HasColumnName("number_of_completed_segments")
                        .HasColumnType("INTEGER");

                    // Only the column is declared here; Calibrations has no relationship to
                    // Straptables. The database does not check that the id exists, and a null
                    // value is allowed.
                    b.Property<long?>("StraptableId")
                        .HasColumnName("straptable_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // Named non-unique index, so several calibration rows can share a tank number.
                    // If the database name changes, the next migration drops and recreates the
                    // index.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_calibrations_tank_number");

                    b.ToTable("calibrations");
                });

            // Contacts are linked to notifications only through notifications_contacts. This table
            // holds no reference back.
            modelBuilder.Entity("Maglink.Dbsch.Contacts", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // The varchar(255) type name gives the column TEXT affinity. SQLite does not
                    // enforce the 255 length, so longer strings are stored whole unless the
                    // application limits them.
                    b.Property<string>("Email")
                        .HasColumnName("email")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Phone")
                        .HasColumnName("phone")
                        .HasColumnType("varchar(255)");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    b.ToTable("contacts");
                });

            // Lookup table with no audit columns, unlike most other tables here.
            modelBuilder.Entity("Maglink.Dbsch.Countries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CountryCode")
                        .HasColumnName("country_code")
                        .HasColumnType("TEXT");

                    b.Property<string>("CountryDesc")
                        .HasColumnName("country_desc")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Unique index on CountryCode: a second row with the same code is rejected on
                    // insert or update. CountryCode is a nullable string, and SQLite treats NULLs
                    // as distinct in a unique index, so several rows may have no code.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            // One row per tank and reconciliation period. OpenTime and CloseTime are stored as
            // integers, and every figure is nullable, so a partly filled period can be saved.
            modelBuilder.Entity("Maglink.Dbsch.DailyReconciliations", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Bookstock")
                        .HasColumnName("bookstock")
                        .HasColumnType("REAL");

                    b.Property<long?>("CloseTime")
                        .HasColumnName("close_time")
                        .HasColumnType("bigint");

                    b.Property<double?>("ClosingProductDensity")
                        .HasColumnName("closing_product_density")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClosingProductStock")
                        .HasColumnName("closing_product_stock")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClosingProductTemperature")
                        .HasColumnName("closing_product_temperature")
                        .HasColumnType("REAL");

                    b.Property<double?>("ClosingWaterStock")
                        .HasColumnName("closing_water_stock")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("Deliveries")
                        .HasColumnName("deliveries")
                        .HasColumnType("REAL");

                    b.Property<double?>("Evaporation")
                        .HasColumnName("evaporation")
                        .HasColumnType("REAL");

                    // The EventFlag value is stored as a plain integer. The schema puts no range
                    // or meaning on it.
                    b.Property<long?>("EventFlag")
                        .HasColumnName("event_flag")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OpenTime")
                        .HasColumnName("open_time")
                        .HasColumnType("bigint");

                    b.Property<double?>("OpeningProductDensity")
                        .HasColumnName("opening_product_density")
                        .HasColumnType("REAL");

                    b.Property<double?>("OpeningProductStock")
                        .HasColumnName("opening_product_stock")
                        .HasColumnType("REAL");

                    b.Property<double?>("OpeningProductTemperature")
                        .HasColumnName("opening_product_temperature")
                        .HasColumnType("REAL");

                    b.Property<double?>("OpeningWaterStock")
                        .HasColumnName("opening_water_stock")
                        .HasColumnType("REAL");

                    b.Property<double?>("Sale")
                        .HasColumnName("sale")
                        .HasColumnType("REAL");

                    b.Property<double?>("SaleCompensated")
                        .HasColumnName("sale_compensated")
                        .HasColumnType("REAL");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Temperature")
                        .HasColumnName("temperature")
                        .HasColumnType("REAL");

                    b.Property<double?>("TestVend")
                        .HasColumnName("test_vend")
                        .HasColumnType("REAL");

                    b.Property<double?>("Theft")
                        .HasColumnName("theft")
                        .HasColumnType("REAL");

                    b.Property<double?>("Unaccounted")
                        .HasColumnName("unaccounted")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("Water")
                        .HasColumnName("water")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Non-unique index on tank number. It speeds up per-tank lookups and allows
                    // many periods per tank.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_daily_reconciliations_tank_number");

                    b.ToTable("daily_reconciliations");
                });

            // Delivery record holding initial and final tank readings. Aborted and the four
            // delivery totals are non-nullable, so every insert must supply them. EF writes the
            // CLR default (false or 0.0) when the entity leaves them unset.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Aborted")
                        .HasColumnName("aborted")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // The property name differs from the column name: DeliveryDensity maps to
                    // final_delivered_density. Raw SQL and reports must use the column name.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnName("final_delivered_density")
                        .HasColumnType("REAL");

                    // DeliveryNetVolume is stored in final_delivered_volume_comp.
                    // FinalDeliveredVolume, further down, is the separate final_delivered_volume
                    // column.
                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnName("final_delivered_volume_comp")
                        .HasColumnType("REAL");

                    // DeliveryTemperature maps to final_delivered_temperature, not to
                    // final_temperature. Both columns exist on this table and hold different
                    // values.
                    b.Property<double>("DeliveryTemperature")
                        .HasColumnName("final_delivered_temperature")
                        .HasColumnType("REAL");

                    // DeliveryWeight maps to final_delivered_weight.
                    b.Property<double>("DeliveryWeight")
                        .HasColumnName("final_delivered_weight")
                        .HasColumnType("REAL");

                    // EltanoOn is a nullable bigint, so rows can carry no value here. The same
                    // column appears on several tables.
                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    b.Property<double?>("FinalDeliveredVolume")
                        .HasColumnName("final_delivered_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductLevel")
                        .HasColumnName("final_product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductVolume")
                        .HasColumnName("final_product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductVolumeComp")
                        .HasColumnName("final_product_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<long?>("FinalTankStatus")
                        .HasColumnName("final_tank_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("FinalTemperature")
                        .HasColumnName("final_temperature")
                        .HasColumnType("REAL");

                    b.Property<long?>("FinalTime")
                        .HasColumnName("final_time")
                        .HasColumnType("bigint");

                    b.Property<double?>("FinalWaterLevel")
                        .HasColumnName("final_water_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalWaterVolume")
                        .HasColumnName("final_water_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductLevel")
                        .HasColumnName("initial_product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductVolume")
                        .HasColumnName("initial_product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductVolumeComp")
                        .HasColumnName("initial_product_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<long?>("InitialTankStatus")
                        .HasColumnName("initial_tank_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("InitialTemperature")
                        .HasColumnName("initial_temperature")
                        .HasColumnType("REAL");

                    b.Property<long?>("InitialTime")
                        .HasColumnName("initial_time")
                        .HasColumnType("bigint");

                    b.Property<double?>("InitialWaterLevel")
                        .HasColumnName("initial_water_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialWaterVolume")
                        .HasColumnName("initial_water_volume")
                        .HasColumnType("REAL");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // This named index is declared on Id, which already has the primary key. The
                    // name is what the migration tooling compares, so keep it as is unless a
                    // migration also drops it.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            // Detected device record. DeviceServer is a non-nullable long, so an insert without it
            // stores 0.
            modelBuilder.Entity("Maglink.Dbsch.Detections", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Capability")
                        .HasColumnName("capability")
                        .HasColumnType("INTEGER");

                    // Column names coeff_A and coeff_B keep their upper-case letters. SQLite
                    // matches identifiers case-insensitively, but EF emits them exactly as written
                    // here.
                    b.Property<double?>("CoeffA")
                        .HasColumnName("coeff_A")
                        .HasColumnType("REAL");

                    b.Property<double?>("CoeffB")
                        .HasColumnName("coeff_B")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<string>("Description")
                        .HasColumnName("description")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("Device")
                        .HasColumnName("device")
                        .HasColumnType("INTEGER");

                    // Non-nullable with no default: EF always sends a value, and 0 when the
                    // property is unset.
                    b.Property<long>("DeviceServer")
                        .HasColumnName("device_server")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Model")
                        .HasColumnName("model")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ModelName")
                        .HasColumnName("model_name")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("Module")
                        .HasColumnName("module")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ModuleAddress")
                        .HasColumnName("module_address")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("NumberOfFloats")
                        .HasColumnName("number_of_floats")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Position")
                        .HasColumnName("position")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ProbeLength")
                        .HasColumnName("probe_length")
                        .HasColumnType("REAL");

                    b.Property<long?>("ProbeType")
                        .HasColumnName("probe_type")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Serial")
                        .HasColumnName("serial")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("SoftwareVersion")
                        .HasColumnName("software_version")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SubPosition")
                        .HasColumnName("sub_position")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Th1Position")
                        .HasColumnName("th1_position")
                        .HasColumnType("REAL");

                    b.Property<double?>("Th2Position")
                        .HasColumnName("th2_position")
                        .HasColumnType("REAL");

                    b.Property<double?>("Th3Position")
                        .HasColumnName("th3_position")
                        .HasColumnType("REAL");

                    b.Property<double?>("Th4Position")
                        .HasColumnName("th4_position")
                        .HasColumnType("REAL");

                    b.Property<double?>("Th5Position")
                        .HasColumnName("th5_position")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // Non-unique index on Serial, so two detection rows may share a serial. NULL
                    // serials are allowed.
                    b.HasIndex("Serial")
                        .HasDatabaseName("idx_detections_serial");

                    b.ToTable("detections");
                });

            // Links a file record to a database row by type and id. These are plain numbers with
            // no foreign key, so the database does not check that the referenced row exists. Every
            // column is non-nullable, and an unset value is stored as 0 or false.
            modelBuilder.Entity("Maglink.Dbsch.FileRecords", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DbRecordId")
                        .HasColumnName("db_record_id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DbRecordType")
                        .HasColumnName("db_record_type")
                        .HasColumnType("INTEGER");

                    b.Property<long>("FileRecordId")
                        .HasColumnName("file_record_id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("FileType")
                        .HasColumnName("file_type")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Updated")
                        .HasColumnName("updated")
                        .HasColumnType("bool");

                    b.HasKey("Id");

                    // Index on FileRecordId so rows can be found from the file side. It is not
                    // unique, so one file record can map to several database rows.
                    b.HasIndex("FileRecordId")
                        .HasDatabaseName("idx_file_records_file_record_id");

                    b.ToTable("file_records");
                });

            // Maps pump hoses to up to two tanks, using TankNumber1 and TankNumber2 with
            // BlendRatio and two offsets. All are nullable and not tied to tanks by a foreign key,
            // so a hose can name a tank number that has no row.
            modelBuilder.Entity("Maglink.Dbsch.HoseMaps", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("BlendRatio")
                        .HasColumnName("blend_ratio")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // Nullable bool, so a hose may be neither enabled nor disabled. Code reading
                    // it must handle null separately from false.
                    b.Property<bool?>("Enabled")
                        .HasColumnName("enabled")
                        .HasColumnType("bool");

                    b.Property<long?>("HoseNumber")
                        .HasColumnName("hose_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LimInputAddress")
                        .HasColumnName("lim_input_address")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LimInputPosition")
                        .HasColumnName("lim_input_position")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Offset1")
                        .HasColumnName("offset_1")
                        .HasColumnType("REAL");

                    b.Property<double?>("Offset2")
                        .HasColumnName("offset_2")
                        .HasColumnType("REAL");

                    b.Property<long?>("PumpNumber")
                        .HasColumnName("pump_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber1")
                        .HasColumnName("tank_number_1")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber2")
                        .HasColumnName("tank_number_2")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    b.ToTable("hose_maps");
                });

            // Hourly figures per tank. Duration is an INTEGER while Time is a bigint. Both have
            // integer affinity in SQLite.
            modelBuilder.Entity("Maglink.Dbsch.HourlyReconciliations", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("AverageTemperature")
                        .HasColumnName("average_temperature")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("DeliveriesVariance")
                        .HasColumnName("deliveries_variance")
                        .HasColumnType("REAL");

                    b.Property<long?>("Duration")
                        .HasColumnName("duration")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("EvaporationVariance")
                        .HasColumnName("evaporation_variance")
                        .HasColumnType("REAL");

                    b.Property<long?>("EventFlag")
                        .HasColumnName("event_flag")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("GrossProductVolume")
                        .HasColumnName("gross_product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("NetProductVolume")
                        .HasColumnName("net_product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProductDensity")
                        .HasColumnName("product_density")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProductLevel")
                        .HasColumnName("product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("Sale")
                        .HasColumnName("sale")
                        .HasColumnType("REAL");

                    b.Property<double?>("SaleCompensated")
                        .HasColumnName("sale_compensated")
                        .HasColumnType("REAL");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("TemperatureVariance")
                        .HasColumnName("temperature_variance")
                        .HasColumnType("REAL");

                    b.Property<long?>("Time")
                        .HasColumnName("time")
                        .HasColumnType("bigint");

                    b.Property<double?>("UnaccountedVariance")
                        .HasColumnName("unaccounted_variance")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("WaterVariance")
                        .HasColumnName("water_variance")
                        .HasColumnType("REAL");

                    b.Property<double?>("WaterVolume")
                        .HasColumnName("water_volume")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_hourly_reconciliations_tank_number");

                    b.ToTable("hourly_reconciliations");
                });

            // Static leak test result per tank. Aborted, Passed and Valid are nullable bools here,
            // unlike Deliveries.Aborted, so a test in progress can leave them unset.
            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("Aborted")
                        .HasColumnName("aborted")
                        .HasColumnType("bool");

                    b.Property<long?>("AutoLeakTestType")
                        .HasColumnName("auto_leak_test_type")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("FinalLeakedVolume")
                        .HasColumnName("final_leaked_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductLevel")
                        .HasColumnName("final_product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductVolume")
                        .HasColumnName("final_product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductVolumeComp")
                        .HasColumnName("final_product_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<long?>("FinalTankStatus")
                        .HasColumnName("final_tank_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("FinalTemperature")
                        .HasColumnName("final_temperature")
                        .HasColumnType("REAL");

                    b.Property<long?>("FinalTime")
                        .HasColumnName("final_time")
                        .HasColumnType("bigint");

                    b.Property<double?>("FinalWaterLevel")
                        .HasColumnName("final_water_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalWaterVolume")
                        .HasColumnName("final_water_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("HourlyLeakage")
                        .HasColumnName("hourly_leakage")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductLevel")
                        .HasColumnName("initial_product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductVolume")
                        .HasColumnName("initial_product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductVolumeComp")
                        .HasColumnName("initial_product_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<long?>("InitialTankStatus")
                        .HasColumnName("initial_tank_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("InitialTemperature")
                        .HasColumnName("initial_temperature")
                        .HasColumnType("REAL");

                    b.Property<long?>("InitialTime")
                        .HasColumnName("initial_time")
                        .HasColumnType("bigint");

                    b.Property<double?>("InitialWaterLevel")
                        .HasColumnName("initial_water_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialWaterVolume")
                        .HasColumnName("initial_water_volume")
                        .HasColumnType("REAL");

                    // LeakThreshold is a whole number, unlike the REAL thresholds on other tables.
                    // Fractional values are not kept by the long property.
                    b.Property<long?>("LeakThreshold")
                        .HasColumnName("leak_threshold")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("Passed")
                        .HasColumnName("passed")
                        .HasColumnType("bool");

                    // Free text with TEXT affinity. The 255 in the type name is not enforced by
                    // SQLite.
                    b.Property<string>("Reason")
                        .HasColumnName("reason")
                        .HasColumnType("varchar(255)");

                    // RegressionM and RegressionQ are stored as computed. Nothing in the schema
                    // ties them to the readings in the same row.
                    b.Property<double?>("RegressionM")
                        .HasColumnName("regression_m")
                        .HasColumnType("REAL");

                    b.Property<double?>("RegressionQ")
                        .HasColumnName("regression_q")
                        .HasColumnType("REAL");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<bool?>("Valid")
                        .HasColumnName("valid")
                        .HasColumnType("bool");

                    b.HasKey("Id");

                    // Named index on Id, alongside the primary key. Keep the name so the tooling
                    // does not see a change.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_leakages_id");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            // Alarm events from line leak detectors. LldNumber and the three status columns are
            // non-nullable, so an insert always writes them, as 0 when unset.
            modelBuilder.Entity("Maglink.Dbsch.LldAlarms", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AckStatus")
                        .HasColumnName("ack_status")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    b.Property<double?>("LeakRate")
                        .HasColumnName("leak_rate")
                        .HasColumnType("REAL");

                    // The property LeakRateThreshold maps to column "threshold", and
                    // UserLeakRateThreshold below maps to "user_threshold". The names differ from
                    // the C# names, so raw SQL must use the column names.
                    b.Property<double?>("LeakRateThreshold")
                        .HasColumnName("threshold")
                        .HasColumnType("REAL");

                    b.Property<long?>("LeakResult")
                        .HasColumnName("leak_result")
                        .HasColumnType("INTEGER");

                    b.Property<long>("LldNumber")
                        .HasColumnName("lld_number")
                        .HasColumnType("INTEGER");

                    b.Property<long>("LldStatus")
                        .HasColumnName("lld_status")
                        .HasColumnType("INTEGER");

                    // The set and clear status values are kept as separate columns from LldStatus.
                    // The schema does not enforce any relation among the three.
                    b.Property<long>("LldStatusClear")
                        .HasColumnName("lld_status_clear")
                        .HasColumnType("INTEGER");

                    b.Property<long>("LldStatusSet")
                        .HasColumnName("lld_status_set")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnName("measured_on")
                        .HasColumnType("bigint");

                    b.Property<double?>("ReferencePressure")
                        .HasColumnName("reference_pressure")
                        .HasColumnType("REAL");

                    b.Property<double?>("RunningPressure")
                        .HasColumnName("running_pressure")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("UserLeakRateThreshold")
                        .HasColumnName("user_threshold")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Named index on Id, next to the key. The tooling compares it by name.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_lld_alarms_eltano");

                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_lld_alarms_lld_number");

                    // Index on MeasuredOn, used for time-ordered lookups. It is non-unique, so two
                    // alarms may share a timestamp.
                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_lld_alarms_measured_on");

                    b.ToTable("lld_alarms");
                });

            // Line leak test results. LldNumber is nullable here, but non-nullable in lld_alarms.
            modelBuilder.Entity("Maglink.Dbsch.LldLeakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("FinalTime")
                        .HasColumnName("final_time")
                        .HasColumnType("bigint");

                    b.Property<long?>("InitialTime")
                        .HasColumnName("initial_time")
                        .HasColumnType("bigint");

                    // The property LeakRate maps to column "rate", not "leak_rate" as in
                    // lld_alarms.
                    b.Property<double?>("LeakRate")
                        .HasColumnName("rate")
                        .HasColumnType("REAL");

                    b.Property<double?>("LeakRateThreshold")
                        .HasColumnName("threshold")
                        .HasColumnType("REAL");

                    b.Property<long?>("LldNumber")
                        .HasColumnName("lld_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ReferencePressure")
                        .HasColumnName("reference_pressure")
                        .HasColumnType("REAL");

                    b.Property<long?>("Result")
                        .HasColumnName("result")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("RunningPressure")
                        .HasColumnName("running_pressure")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("UserLeakRateThreshold")
                        .HasColumnName("user_threshold")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_lld_leakages_id");

                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_lld_leakages_lld_number");

                    b.ToTable("lld_leakages");
                });

            // Shutdown actions attached to a line leak detector through LldsId. The relationship
            // itself is declared at the end of the method.
            modelBuilder.Entity("Maglink.Dbsch.LldShutdowns", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ActionDelay")
                        .HasColumnName("action_delay")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ActionType")
                        .HasColumnName("action_type")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("DeviceNumber")
                        .HasColumnName("device_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("DeviceType")
                        .HasColumnName("device_type")
                        .HasColumnType("INTEGER");

                    // The property is LldsId but the column is lld_id. The foreign key below uses
                    // the property name, and SQL uses the column name.
                    b.Property<long?>("LldsId")
                        .HasColumnName("lld_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TriggerStatus")
                        .HasColumnName("trigger_status")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // The index has no explicit name, so EF derives a conventional one from the
                    // table and column. Renaming the column renames the index in the next
                    // migration.
                    b.HasIndex("LldsId");

                    b.ToTable("lld_shutdowns");
                });

            // Line leak detector configuration. Enabled and AutoLeakTestEnabled are non-nullable,
            // so inserts write false when unset. Shutdowns and relays refer to these rows by id.
            modelBuilder.Entity("Maglink.Dbsch.Llds", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AutoLeakTestEnabled")
                        .HasColumnName("auto_leak_test_enabled")
                        .HasColumnType("bool");

                    b.Property<long?>("AutoLeakTestRepetition")
                        .HasColumnName("auto_leak_test_repetition")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AutoLeakTestWarning01")
                        .HasColumnName("auto_leak_test_warning_01")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AutoLeakTestWarning02")
                        .HasColumnName("auto_leak_test_warning_02")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<bool>("Enabled")
                        .HasColumnName("enabled")
                        .HasColumnType("bool");

                    b.Property<long?>("IoSensorAddress")
                        .HasColumnName("io_sensor_address")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("IoSensorPosition")
                        .HasColumnName("io_sensor_position")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LimStpAddress")
                        .HasColumnName("lim_stp_address")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LimStpPosition")
                        .HasColumnName("lim_stp_position")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("LineBeta")
                        .HasColumnName("line_beta")
                        .HasColumnType("REAL");

                    b.Property<double?>("LineCalibratedBeta")
                        .HasColumnName("line_calibrated_beta")
                        .HasColumnType("REAL");

                    b.Property<double?>("LineLength")
                        .HasColumnName("line_length")
                        .HasColumnType("REAL");

                    b.Property<double?>("LineSegmentVolume")
                        .HasColumnName("line_segment_volume")
                        .HasColumnType("REAL");

                    b.Property<string>("LldDescription")
                        .HasColumnName("lld_description")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("LldNumber")
                        .HasColumnName("lld_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("MinimumDispensingPressure")
                        .HasColumnName("minimum_dispensing_pressure")
                        .HasColumnType("REAL");

                    b.Property<double?>("MinimumTestPressure")
                        .HasColumnName("minimum_test_pressure")
                        .HasColumnType("REAL");

                    b.Property<long?>("RetestLimit")
                        .HasColumnName("retest_limit")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("SensorSpan")
                        .HasColumnName("sensor_span")
                        .HasColumnType("REAL");

                    // Stored as a whole number. The schema does not define which bits are
                    // meaningful.
                    b.Property<long?>("ShutdownEnableMask")
                        .HasColumnName("shutdown_enable_mask")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // Non-unique index on LldNumber, so two detectors may share a number.
                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_llds_lld_number");

                    b.ToTable("llds");
                });

            // Per-tank readings. Both TankId and TankNumber exist and neither is a foreign key, so
            // the two can disagree without the database noticing.
            modelBuilder.Entity("Maglink.Dbsch.Measurements", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("Density")
                        .HasColumnName("density")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityComp")
                        .HasColumnName("density_comp")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityLevel")
                        .HasColumnName("density_level")
                        .HasColumnType("REAL");

                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnName("measured_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("ProbeStatus")
                        .HasColumnName("probe_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ProductLevel")
                        .HasColumnName("product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProductVolume")
                        .HasColumnName("product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProductVolumeComp")
                        .HasColumnName("product_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<long?>("TankId")
                        .HasColumnName("tank_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Temperature")
                        .HasColumnName("temperature")
                        .HasColumnType("REAL");

                    b.Property<double?>("TemperatureComp")
                        .HasColumnName("temperature_comp")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("WaterLevel")
                        .HasColumnName("water_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("WaterVolume")
                        .HasColumnName("water_volume")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Index on MeasuredOn only. Queries filtered by tank alone do not use this
                    // index.
                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_measurements_measured_on");

                    b.ToTable("measurements");
                });

            // Notification definition. Email, Print and Sms are non-nullable flags, so each is
            // stored as false unless set.
            modelBuilder.Entity("Maglink.Dbsch.Notifications", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // Here "email" is a bool column. On Contacts and Spoolers, "email" holds an
                    // address string.
                    b.Property<bool>("Email")
                        .HasColumnName("email")
                        .HasColumnType("bool");

                    b.Property<long?>("Key")
                        .HasColumnName("key")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasColumnType("varchar(255)");

                    b.Property<bool>("Print")
                        .HasColumnName("print")
                        .HasColumnType("bool");

                    b.Property<bool>("Sms")
                        .HasColumnName("sms")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    b.ToTable("notifications");
                });

            // Join table between notifications and contacts with no id column of its own.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    b.Property<long>("NotificationId")
                        .HasColumnName("notification_id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ContactId")
                        .HasColumnName("contact_id")
                        .HasColumnType("INTEGER");

                    // The composite key on both ids means one contact can be linked to a
                    // notification only once, and adding the same pair again fails. No
                    // relationship is declared for these ids in this model, so the database does
                    // not require the notification or contact to exist.
                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

            // Option rows keep a value in one of four typed columns: ValueInt, ValueReal,
            // ValueText or ValueDateTime. The schema does not say which column applies to a given
            // row.
            modelBuilder.Entity("Maglink.Dbsch.Options", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<string>("Description")
                        .HasColumnName("description")
                        .HasColumnType("varchar(255)");

                    // "group", and "order" further down, are SQL keywords. EF quotes the
                    // identifiers, but raw SQL on this table must quote them too.
                    b.Property<string>("Group")
                        .HasColumnName("group")
                        .HasColumnType("varchar(255)");

                    // Json is limited by name only. SQLite stores strings longer than 255 in full.
                    b.Property<string>("Json")
                        .HasColumnName("json")
                        .HasColumnType("varchar(255)");

                    // ValueGeneratedOnAdd with HasDefaultValue makes EF omit the column on insert
                    // when the property holds the CLR default, and the database default is used
                    // instead. Both are false here, so the stored result is the same either way.
                    b.Property<bool>("OnSensor")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("on_sensor")
                        .HasColumnType("bool")
                        .HasDefaultValue(false);

                    b.Property<bool>("OnTank")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("on_tank")
                        .HasColumnType("bool")
                        .HasDefaultValue(false);

                    b.Property<long?>("Order")
                        .HasColumnName("order")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // Unlike settings.value_date_time, which is a datetime, this ValueDateTime is
                    // a long in an INTEGER column. Code that copies between the two must convert.
                    b.Property<long?>("ValueDateTime")
                        .HasColumnName("value_date_time")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ValueInt")
                        .HasColumnName("value_int")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ValueReal")
                        .HasColumnName("value_real")
                        .HasColumnType("REAL");

                    b.Property<string>("ValueText")
                        .HasColumnName("value_text")
                        .HasColumnType("varchar(255)");

                    b.HasKey("Id");

                    b.ToTable("options");
                });

            // Product definitions, looked up by Key through the index below.
            modelBuilder.Entity("Maglink.Dbsch.ProductTypes", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("BaseDensity")
                        .HasColumnName("base_density")
                        .HasColumnType("REAL");

                    b.Property<double?>("CoeffComp")
                        .HasColumnName("coeff_comp")
                        .HasColumnType("REAL");

                    // ColorKey and ThermalAlgorithm are non-nullable, so a product saved without
                    // them stores 0.
                    b.Property<long>("ColorKey")
                        .HasColumnName("color_key")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Enabled")
                        .HasColumnName("enabled")
                        .HasColumnType("bool");

                    b.Property<long?>("GilbarcoCode")
                        .HasColumnName("gilbarco_code")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Key")
                        .HasColumnName("key")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasColumnType("varchar(255)");

                    b.Property<long>("ThermalAlgorithm")
                        .HasColumnName("thermal_algorithm")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // The Key index is non-unique, so two product types can share a key.
                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

            // A relay may belong to a detector, a sensor or a tank through three nullable foreign
            // keys. The schema does not limit how many of them are set, so a relay can reference
            // none or all three.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // Column name external_OM4 keeps its mixed case exactly as EF emits it.
                    b.Property<bool>("ExternalOM4")
                        .HasColumnName("external_OM4")
                        .HasColumnType("bool");

                    b.Property<bool>("Internal")
                        .HasColumnName("internal")
                        .HasColumnType("bool");

                    b.Property<long?>("LldsId")
                        .HasColumnName("lld_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RelayNumber")
                        .HasColumnName("relay_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SensorsId")
                        .HasColumnName("sensors_id")
                        .HasColumnType("INTEGER");

                    // The property TanksId maps to column tank_id. This matches the naming in
                    // measurements and tank_alarms, but here it is a real foreign key.
                    b.Property<long?>("TanksId")
                        .HasColumnName("tank_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TriggerStatus")
                        .HasColumnName("trigger_status")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // Each foreign key column gets its own unnamed conventional index, so lookups
                    // from the parent side stay indexed.
                    b.HasIndex("LldsId");

                    b.HasIndex("SensorsId");

                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            // Fuel sale records. Complete is non-nullable and stored as false unless set.
            modelBuilder.Entity("Maglink.Dbsch.Sales", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Complete")
                        .HasColumnName("complete")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("CumulativeVolume")
                        .HasColumnName("cumulative_volume")
                        .HasColumnType("REAL");

                    b.Property<long?>("DelayB")
                        .HasColumnName("delay_b")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("DelayC")
                        .HasColumnName("delay_c")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("ErrorsFlagsB")
                        .HasColumnName("errors_flags_b")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ErrorsFlagsC")
                        .HasColumnName("errors_flags_c")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("EventId")
                        .HasColumnName("event_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("FuelingPosition")
                        .HasColumnName("fueling_position")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("MeterId")
                        .HasColumnName("meter_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TimeB")
                        .HasColumnName("time_b")
                        .HasColumnType("bigint");

                    b.Property<long?>("TimeC")
                        .HasColumnName("time_c")
                        .HasColumnType("bigint");

                    b.Property<double?>("TransactionVolume")
                        .HasColumnName("transaction_volume")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // The index on FuelingPosition is named idx_sales_open. The tooling matches it
                    // by that name, so renaming it recreates the index.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    // Named index on Id, alongside the primary key.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            // Scheduled tests. DeviceType, Number, Time and Type are non-nullable, so each insert
            // writes them, as 0 when unset. The column names keep PascalCase, unlike the
            // snake_case used elsewhere.
            modelBuilder.Entity("Maglink.Dbsch.ScheduledTests", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long>("DeviceType")
                        .HasColumnName("DeviceType")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Number")
                        .HasColumnName("Number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Param1")
                        .HasColumnName("Param1")
                        .HasColumnType("REAL");

                    b.Property<double?>("Param2")
                        .HasColumnName("Param2")
                        .HasColumnType("REAL");

                    b.Property<double?>("Param3")
                        .HasColumnName("Param3")
                        .HasColumnType("REAL");

                    b.Property<double?>("Param4")
                        .HasColumnName("Param4")
                        .HasColumnType("REAL");

                    // Time here is an INTEGER and non-nullable, while the time columns on other
                    // tables are nullable.
                    b.Property<long>("Time")
                        .HasColumnName("Time")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Type")
                        .HasColumnName("Type")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    b.ToTable("scheduled_tests");
                });

            // Sensor alarm events. SensorStatusClear and SensorStatusSet are non-nullable, but
            // SensorStatus itself is nullable.
            modelBuilder.Entity("Maglink.Dbsch.SensorAlarms", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AckStatus")
                        .HasColumnName("ack_status")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnName("measured_on")
                        .HasColumnType("bigint");

                    b.Property<double?>("ProductLevel")
                        .HasColumnName("product_level")
                        .HasColumnType("REAL");

                    b.Property<long?>("SensorNumber")
                        .HasColumnName("sensor_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SensorStatus")
                        .HasColumnName("sensor_status")
                        .HasColumnType("INTEGER");

                    b.Property<long>("SensorStatusClear")
                        .HasColumnName("sensor_status_clear")
                        .HasColumnType("INTEGER");

                    b.Property<long>("SensorStatusSet")
                        .HasColumnName("sensor_status_set")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("SensorValue")
                        .HasColumnName("sensor_value")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("WaterLevel")
                        .HasColumnName("water_level")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Named index on Id, kept for the tooling's name comparison.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sensor_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_sensor_alarms_measured_on");

                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensor_alarms_sensor_number");

                    b.ToTable("sensor_alarms");
                });

            // Sensor configuration with two channels, A and B. Each channel has a position, a
            // threshold, a relay number, an internal-relay flag and a normally-closed flag.
            modelBuilder.Entity("Maglink.Dbsch.Sensors", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Non-nullable bools with no database default: EF writes false when the
                    // property is not set.
                    b.Property<bool>("ChannelANormallyClosed")
                        .HasColumnName("channel_a_normally_closed")
                        .HasColumnType("bool");

                    b.Property<long?>("ChannelAPosition")
                        .HasColumnName("channel_a_position")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ChannelARelayInternal")
                        .HasColumnName("channel_a_relay_internal")
                        .HasColumnType("bool");

                    // Relay numbers are stored as plain numbers here. They are separate from the
                    // Relays foreign key, which points back to this sensor.
                    b.Property<long?>("ChannelARelayNumber")
                        .HasColumnName("channel_a_relay_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ChannelAThreshold")
                        .HasColumnName("channel_a_threshold")
                        .HasColumnType("REAL");

                    b.Property<bool>("ChannelBNormallyClosed")
                        .HasColumnName("channel_b_normally_closed")
                        .HasColumnType("bool");

                    b.Property<long?>("ChannelBPosition")
                        .HasColumnName("channel_b_position")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ChannelBRelayInternal")
                        .HasColumnName("channel_b_relay_internal")
                        .HasColumnType("bool");

                    b.Property<long?>("ChannelBRelayNumber")
                        .HasColumnName("channel_b_relay_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ChannelBThreshold")
                        .HasColumnName("channel_b_threshold")
                        .HasColumnType("REAL");

                    // Compliance has a database default of false and ValueGeneratedOnAdd, so a
                    // false value is left to the default on insert. The outcome is still false.
                    b.Property<bool>("Compliance")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("compliance")
                        .HasColumnType("bool")
                        .HasDefaultValue(false);

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<bool>("Enabled")
                        .HasColumnName("enabled")
                        .HasColumnType("bool");

                    b.Property<bool>("Internal")
                        .HasColumnName("internal")
                        .HasColumnType("bool");

                    b.Property<long?>("LocationNumber")
                        .HasColumnName("location_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LocationType")
                        .HasColumnName("location_type")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ModelDescription")
                        .HasColumnName("model_description")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("SensorDescription")
                        .HasColumnName("sensor_description")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("SensorNumber")
                        .HasColumnName("sensor_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SensorType")
                        .HasColumnName("sensor_type")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Serial")
                        .HasColumnName("serial")
                        .HasColumnType("varchar(255)");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // Non-unique index on SensorNumber, so two sensors may share a number.
                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensors_sensor_number");

                    b.ToTable("sensors");
                });

            // Key-value settings with typed value columns. Key is not indexed or unique, so
            // several rows may share a key.
            modelBuilder.Entity("Maglink.Dbsch.Settings", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<string>("Description")
                        .HasColumnName("description")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Group")
                        .HasColumnName("group")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Key")
                        .HasColumnName("key")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("Sequence")
                        .HasColumnName("sequence")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // Unlike options, this ValueDateTime column is a datetime, which the SQLite
                    // provider stores as text.
                    b.Property<DateTime?>("ValueDateTime")
                        .HasColumnName("value_date_time")
                        .HasColumnType("datetime");

                    b.Property<long?>("ValueInt")
                        .HasColumnName("value_int")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ValueReal")
                        .HasColumnName("value_real")
                        .HasColumnType("REAL");

                    b.Property<string>("ValueText")
                        .HasColumnName("value_text")
                        .HasColumnType("varchar(255)");

                    b.HasKey("Id");

                    b.ToTable("settings");
                });

            // Shift records holding opening and closing tank readings.
            modelBuilder.Entity("Maglink.Dbsch.Shifts", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    // FinalDeliveryVolume maps to final_delivered_volume, and the Comp property
                    // maps to final_delivered_volume_comp. The property names say "Delivery" but
                    // the columns say "delivered".
                    b.Property<double?>("FinalDeliveryVolume")
                        .HasColumnName("final_delivered_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalDeliveryVolumeComp")
                        .HasColumnName("final_delivered_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductLevel")
                        .HasColumnName("final_product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductVolume")
                        .HasColumnName("final_product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductVolumeComp")
                        .HasColumnName("final_product_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalProductWeight")
                        .HasColumnName("final_product_weight")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalTemperature")
                        .HasColumnName("final_temperature")
                        .HasColumnType("REAL");

                    b.Property<long?>("FinalTime")
                        .HasColumnName("final_time")
                        .HasColumnType("bigint");

                    b.Property<double?>("FinalUllage")
                        .HasColumnName("final_ullage")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalWaterLevel")
                        .HasColumnName("final_water_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("FinalWaterVolume")
                        .HasColumnName("final_water_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductLevel")
                        .HasColumnName("initial_product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductVolume")
                        .HasColumnName("initial_product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductVolumeComp")
                        .HasColumnName("initial_product_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialProductWeight")
                        .HasColumnName("initial_product_weight")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialTemperature")
                        .HasColumnName("initial_temperature")
                        .HasColumnType("REAL");

                    b.Property<long?>("InitialTime")
                        .HasColumnName("initial_time")
                        .HasColumnType("bigint");

                    b.Property<double?>("InitialUllage")
                        .HasColumnName("initial_ullage")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialWaterLevel")
                        .HasColumnName("initial_water_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("InitialWaterVolume")
                        .HasColumnName("initial_water_volume")
                        .HasColumnType("REAL");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // Named index on Id, kept for the tooling's name comparison.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            // Counters keyed by tank, type and time. No key beyond Id exists, so repeated
            // combinations are stored as separate rows.
            modelBuilder.Entity("Maglink.Dbsch.SldCounters", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Time")
                        .HasColumnName("time")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Type")
                        .HasColumnName("type")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("Value")
                        .HasColumnName("value")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("sld_counters");
                });

            // Detailed static leak test statistics. LeakagesId is stored as a column, but no
            // relationship to leakages is declared, so the database does not check it.
            modelBuilder.Entity("Maglink.Dbsch.SldLeakagesDetails", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("AvrHeight")
                        .HasColumnName("avr_height")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvrHt")
                        .HasColumnName("avr_ht")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvrMn")
                        .HasColumnName("avr_mn")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvrTemp")
                        .HasColumnName("avr_temp")
                        .HasColumnType("REAL");

                    b.Property<double?>("AvrTempSeg")
                        .HasColumnName("avr_temp_seg")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("DailyThroughput")
                        .HasColumnName("daily_throughput")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("DeliveryRatio")
                        .HasColumnName("delivery_ratio")
                        .HasColumnType("REAL");

                    b.Property<double?>("Evaporation")
                        .HasColumnName("evaporation")
                        .HasColumnType("REAL");

                    b.Property<long?>("InvalidSegments")
                        .HasColumnName("invalid_segments")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("LeakagesId")
                        .HasColumnName("leakages_id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("MaxHeight")
                        .HasColumnName("max_height")
                        .HasColumnType("REAL");

                    b.Property<double?>("MaxHt")
                        .HasColumnName("max_ht")
                        .HasColumnType("REAL");

                    // MaxLength and MinLength are whole numbers, while the other min/max columns
                    // here are REAL.
                    b.Property<long?>("MaxLength")
                        .HasColumnName("max_length")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("MaxMn")
                        .HasColumnName("max_mn")
                        .HasColumnType("REAL");

                    b.Property<double?>("MaxTemp")
                        .HasColumnName("max_temp")
                        .HasColumnType("REAL");

                    b.Property<double?>("MaxTempSeg")
                        .HasColumnName("max_temp_seg")
                        .HasColumnType("REAL");

                    b.Property<double?>("MinHeight")
                        .HasColumnName("min_height")
                        .HasColumnType("REAL");

                    b.Property<double?>("MinHt")
                        .HasColumnName("min_ht")
                        .HasColumnType("REAL");

                    b.Property<long?>("MinLength")
                        .HasColumnName("min_length")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("MinMn")
                        .HasColumnName("min_mn")
                        .HasColumnType("REAL");

                    b.Property<double?>("MinTemp")
                        .HasColumnName("min_temp")
                        .HasColumnType("REAL");

                    b.Property<double?>("MinTempSeg")
                        .HasColumnName("min_temp_seg")
                        .HasColumnType("REAL");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TotalTime")
                        .HasColumnName("total_time")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("ValidSegments")
                        .HasColumnName("valid_segments")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("VarHt")
                        .HasColumnName("var_ht")
                        .HasColumnType("REAL");

                    b.Property<double?>("VarMn")
                        .HasColumnName("var_mn")
                        .HasColumnType("REAL");

                    b.Property<double?>("VarTemp")
                        .HasColumnName("var_temp")
                        .HasColumnType("REAL");

                    b.Property<double?>("VarTempSeg")
                        .HasColumnName("var_temp_seg")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    b.ToTable("sld_leakages_details");
                });

            // Queued outgoing messages. Body uses a TEXT type, so there is no stated length, while
            // Subject and Email keep the varchar(255) name.
            modelBuilder.Entity("Maglink.Dbsch.Spoolers", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Body")
                        .HasColumnName("body")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<string>("Email")
                        .HasColumnName("email")
                        .HasColumnType("varchar(255)");

                    // Method is non-nullable and defaults to 0 in EF when unset.
                    b.Property<long>("Method")
                        .HasColumnName("method")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Subject")
                        .HasColumnName("subject")
                        .HasColumnType("varchar(255)");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // Valid is a non-nullable long stored as bigint, not a bool as in leakages.
                    b.Property<long>("Valid")
                        .HasColumnName("valid")
                        .HasColumnType("bigint");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            // Rows of a strapping table, each pairing a level with a volume in both import units
            // and mm/litres. Rows point to their table through StraptablesId.
            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AverageCalibration")
                        .HasColumnName("average_calibration")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("DiffImportUnit")
                        .HasColumnName("diff_import_unit")
                        .HasColumnType("REAL");

                    b.Property<double?>("DiffLt")
                        .HasColumnName("diff_lt")
                        .HasColumnType("REAL");

                    b.Property<double?>("LevelImportUnit")
                        .HasColumnName("level_import_unit")
                        .HasColumnType("REAL");

                    b.Property<double?>("LevelMm")
                        .HasColumnName("level_mm")
                        .HasColumnType("REAL");

                    // The property StraptablesId maps to column straptable_id, the same column
                    // name used on tanks and calibrations.
                    b.Property<long?>("StraptablesId")
                        .HasColumnName("straptable_id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("VolumeImportUnit")
                        .HasColumnName("volume_import_unit")
                        .HasColumnType("REAL");

                    b.Property<double?>("VolumeLt")
                        .HasColumnName("volume_lt")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Named index on the parent id, so all rows of one strapping table can be read
                    // together.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            // Strapping table header with import format settings and units. Detail rows and tanks
            // refer to it by id.
            modelBuilder.Entity("Maglink.Dbsch.Straptables", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("DecimalSeparator")
                        .HasColumnName("decimal_separator")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("FieldSeparator")
                        .HasColumnName("field_separator")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Filename")
                        .HasColumnName("filename")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("LevelUnit")
                        .HasColumnName("level_unit")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // UploadedOn is an INTEGER, not a datetime.
                    b.Property<long?>("UploadedOn")
                        .HasColumnName("uploaded_on")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("VolumeUnit")
                        .HasColumnName("volume_unit")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("straptables");
                });

            // Tank alarm snapshot with readings at the time of the alarm. ProbeStatusClear and
            // ProbeStatusSet are non-nullable and written as 0 when unset.
            modelBuilder.Entity("Maglink.Dbsch.TankAlarms", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AckStatus")
                        .HasColumnName("ack_status")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("Density")
                        .HasColumnName("density")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityComp")
                        .HasColumnName("density_comp")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityLevel")
                        .HasColumnName("density_level")
                        .HasColumnType("REAL");

                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnName("measured_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("ProbeStatus")
                        .HasColumnName("probe_status")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ProbeStatusClear")
                        .HasColumnName("probe_status_clear")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ProbeStatusSet")
                        .HasColumnName("probe_status_set")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ProductLevel")
                        .HasColumnName("product_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProductVolume")
                        .HasColumnName("product_volume")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProductVolumeComp")
                        .HasColumnName("product_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<double?>("SuddenLoss")
                        .HasColumnName("sudden_loss")
                        .HasColumnType("REAL");

                    b.Property<long?>("TankId")
                        .HasColumnName("tank_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Temperature")
                        .HasColumnName("temperature")
                        .HasColumnType("REAL");

                    // TemperatureComp is declared as a long in an INTEGER column here, so a
                    // fractional value is not kept through the property.
                    b.Property<long?>("TemperatureComp")
                        .HasColumnName("temperature_comp")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("WaterLevel")
                        .HasColumnName("water_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("WaterVolume")
                        .HasColumnName("water_volume")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Named index on Id, kept so the tooling does not see a change.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_tank_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_tank_alarms_measured_on");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tank_alarms_tank_number");

                    b.ToTable("tank_alarms");
                });

            // Tank groups by number. The Tanks.TankGroup column stores a number but is not a
            // foreign key to this table.
            modelBuilder.Entity("Maglink.Dbsch.TankGroups", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<string>("GroupDescription")
                        .HasColumnName("group_description")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("GroupNumber")
                        .HasColumnName("group_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    b.ToTable("tank_groups");
                });

            // Tank configuration, the widest table. Several non-nullable columns have no database
            // default: AutoLeakTestType, ManifoldOffset, ProbeDensmeter and ProbeWaterIgnore,
            // among others. EF writes 0 or false for them when unset.
            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // The database default of 830.0, combined with ValueGeneratedOnAdd, means EF
                    // leaves the column out of the INSERT when the property holds 0.0. For
                    // example, saving a new tank with AefSeparationThreshold = 0 stores 830.0, and
                    // 0 can only be set by a later update.
                    b.Property<double>("AefSeparationThreshold")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("aef_separation_threshold")
                        .HasColumnType("REAL")
                        .HasDefaultValue(830.0);

                    b.Property<double?>("AefT1Inner")
                        .HasColumnName("aef_t1_inner")
                        .HasColumnType("REAL");

                    b.Property<double?>("AefT1Outer")
                        .HasColumnName("aef_t1_outer")
                        .HasColumnType("REAL");

                    b.Property<double?>("AefT2Inner")
                        .HasColumnName("aef_t2_inner")
                        .HasColumnType("REAL");

                    b.Property<double?>("AefT2Outer")
                        .HasColumnName("aef_t2_outer")
                        .HasColumnType("REAL");

                    // Same rule as above with a default of 920.0: a new tank saved with 0.0 gets
                    // 920.0 in the database.
                    b.Property<double>("AefWaterThreshold")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("aef_water_threshold")
                        .HasColumnType("REAL")
                        .HasDefaultValue(920.0);

                    b.Property<double?>("AlarmH")
                        .HasColumnName("alarm_h")
                        .HasColumnType("REAL");

                    b.Property<double?>("AlarmHHWater")
                        .HasColumnName("alarm_hh_water")
                        .HasColumnType("REAL");

                    b.Property<double?>("AlarmHh")
                        .HasColumnName("alarm_hh")
                        .HasColumnType("REAL");

                    b.Property<double?>("AlarmL")
                        .HasColumnName("alarm_l")
                        .HasColumnType("REAL");

                    b.Property<double?>("AlarmLl")
                        .HasColumnName("alarm_ll")
                        .HasColumnType("REAL");

                    b.Property<double?>("AlarmWater")
                        .HasColumnName("alarm_water")
                        .HasColumnType("REAL");

                    b.Property<long?>("ApplicationType")
                        .HasColumnName("application_type")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AutoCalibrationEnabled")
                        .HasColumnName("auto_calibration_enabled")
                        .HasColumnType("bool");

                    b.Property<long?>("AutoLeakTestDuration")
                        .HasColumnName("auto_leak_test_duration")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AutoLeakTestEnabled")
                        .HasColumnName("auto_leak_test_enabled")
                        .HasColumnType("bool");

                    b.Property<long?>("AutoLeakTestRepetition")
                        .HasColumnName("auto_leak_test_repetition")
                        .HasColumnType("INTEGER");

                    b.Property<long>("AutoLeakTestType")
                        .HasColumnName("auto_leak_test_type")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AutoLeakTestVolumePercent")
                        .HasColumnName("auto_leak_test_volume_percent")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("AutoLeakTestWarningPeriod")
                        .HasColumnName("auto_leak_test_warning_period")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("CustomTankLeakRate")
                        .HasColumnName("custom_tank_leak_rate")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("DeliveryEnding")
                        .HasColumnName("delivery_ending")
                        .HasColumnType("REAL");

                    b.Property<double?>("DeliveryStarting")
                        .HasColumnName("delivery_starting")
                        .HasColumnType("REAL");

                    b.Property<double?>("DeliveryThreshold")
                        .HasColumnName("delivery_threshold")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityCompManual")
                        .HasColumnName("density_comp_manual")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityManual")
                        .HasColumnName("density_manual")
                        .HasColumnType("REAL");

                    b.Property<double?>("DensityManualTemperature")
                        .HasColumnName("density_manual_temperature")
                        .HasColumnType("REAL");

                    b.Property<bool>("Enabled")
                        .HasColumnName("enabled")
                        .HasColumnType("bool");

                    b.Property<double?>("EvaporationFactor")
                        .HasColumnName("evaporation_factor")
                        .HasColumnType("REAL");

                    b.Property<long?>("HighCalibrationSegment")
                        .HasColumnName("high_calibration_segment")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("HighThroughputMode")
                        .HasColumnName("high_throughput_mode")
                        .HasColumnType("bool");

                    b.Property<bool>("LargeTankMode")
                        .HasColumnName("large_tank_mode")
                        .HasColumnType("bool");

                    b.Property<double?>("LossesAlarmThreshold")
                        .HasColumnName("losses_alarm_threshold")
                        .HasColumnType("REAL");

                    b.Property<long?>("LossesAverageTime")
                        .HasColumnName("losses_average_time")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("LossesWarningThreshold")
                        .HasColumnName("losses_warning_threshold")
                        .HasColumnType("REAL");

                    b.Property<long?>("LowCalibrationSegment")
                        .HasColumnName("low_calibration_segment")
                        .HasColumnType("INTEGER");

                    b.Property<double>("ManifoldOffset")
                        .HasColumnName("manifold_offset")
                        .HasColumnType("REAL");

                    b.Property<long?>("ManifoldType")
                        .HasColumnName("manifold_type")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("MaxCalibrationCycles")
                        .HasColumnName("max_calibration_cycles")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("MaxLevel")
                        .HasColumnName("max_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("MaxVolume")
                        .HasColumnName("max_volume")
                        .HasColumnType("REAL");

                    // Default of 20.0 with the same insert rule: an explicit 0.0 on a new tank is
                    // replaced by 20.0.
                    b.Property<double>("MeasuredDensityTolerance")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("measured_density_tolerance")
                        .HasColumnType("REAL")
                        .HasDefaultValue(20.0);

                    b.Property<long?>("NumberOfCalibrationSegments")
                        .HasColumnName("number_of_calibration_segments")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("OffsetProduct")
                        .HasColumnName("offset_product")
                        .HasColumnType("REAL");

                    b.Property<double?>("OffsetWater")
                        .HasColumnName("offset_water")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProbeAefDensmeterCoeffA")
                        .HasColumnName("probe_aef_densmeter_coeff_a")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProbeAefDensmeterCoeffB")
                        .HasColumnName("probe_aef_densmeter_coeff_b")
                        .HasColumnType("REAL");

                    // Bool with a false default. Omitting it on insert and sending false give the
                    // same stored value.
                    b.Property<bool>("ProbeCustomTLT")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("probe_custom_tlt")
                        .HasColumnType("bool")
                        .HasDefaultValue(false);

                    b.Property<long>("ProbeDensmeter")
                        .HasColumnName("probe_densmeter")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ProbeDensmeterCoeffA")
                        .HasColumnName("probe_densmeter_coeff_a")
                        .HasColumnType("REAL");

                    b.Property<double?>("ProbeDensmeterCoeffB")
                        .HasColumnName("probe_densmeter_coeff_b")
                        .HasColumnType("REAL");

                    b.Property<string>("ProbeModelLabel")
                        .HasColumnName("probe_model_label")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("ProbeSerialLabel")
                        .HasColumnName("probe_serial_label")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("ProbeType")
                        .HasColumnName("probe_type")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ProbeVelocity")
                        .HasColumnName("probe_velocity")
                        .HasColumnType("REAL");

                    b.Property<long?>("ProbeWaterFloat")
                        .HasColumnName("probe_water_float")
                        .HasColumnType("INTEGER");

                    // ProbeWaterIgnore is a non-nullable long rather than a bool, so values other
                    // than 0 and 1 can be stored.
                    b.Property<long>("ProbeWaterIgnore")
                        .HasColumnName("probe_water_ignore")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("ProductFamily")
                        .HasColumnName("product_family")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RequiredCalibrationCycles")
                        .HasColumnName("required_calibration_cycles")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Serial")
                        .HasColumnName("serial")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("SldLeakTestRepetition")
                        .HasColumnName("sld_leak_test_repetition")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SldLeakTestWarningPeriod")
                        .HasColumnName("sld_leak_test_warning_period")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SldRetestLimit")
                        .HasColumnName("sld_retest_limit")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("StableDeliveryTime")
                        .HasColumnName("stable_delivery_time")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("StaticLeakageThreshold")
                        .HasColumnName("static_leakage_threshold")
                        .HasColumnType("REAL");

                    b.Property<long?>("StraptableId")
                        .HasColumnName("straptable_id")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TankDescription")
                        .HasColumnName("tank_description")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("TankGroup")
                        .HasColumnName("tank_group")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("TestVendThreshold")
                        .HasColumnName("test_vend_threshold")
                        .HasColumnType("REAL");

                    b.Property<double?>("TheftThreshold")
                        .HasColumnName("theft_threshold")
                        .HasColumnType("REAL");

                    b.Property<double?>("ThermalExpansionCoeff")
                        .HasColumnName("thermal_expansion_coeff")
                        .HasColumnType("REAL");

                    b.Property<double?>("UnaccountedDailyAlarmThreshold")
                        .HasColumnName("unaccounted_daily_alarm_threshold")
                        .HasColumnType("REAL");

                    b.Property<double?>("UnexpectedSaleThreshold")
                        .HasColumnName("unexpected_sale_threshold")
                        .HasColumnType("REAL");

                    b.Property<long?>("UnstableDeliveryTime")
                        .HasColumnName("unstable_delivery_time")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // Nullable bool, so "not chosen" is stored separately from false.
                    b.Property<bool?>("UseCalibratedStraptable")
                        .HasColumnName("use_calibrated_straptable")
                        .HasColumnType("bool");

                    b.Property<long?>("VaporRecoveryType")
                        .HasColumnName("vapor_recovery_type")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("WaterMinFloatLevel")
                        .HasColumnName("water_min_float_level")
                        .HasColumnType("REAL");

                    b.Property<long?>("WorkingCapacity")
                        .HasColumnName("working_capacity")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Conventional, unnamed index on the straptable foreign key.
                    b.HasIndex("StraptableId");

                    // Non-unique index on TankNumber. The database does not stop two tanks from
                    // sharing a number.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tanks_tank_number");

                    b.ToTable("tanks");
                });

            // Per-thermistor temperatures linked by MeasurementsId. No relationship is declared,
            // so the link is not checked by the database.
            modelBuilder.Entity("Maglink.Dbsch.ThermistorMeasurements", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    b.Property<long?>("MeasurementsId")
                        .HasColumnName("measurements_id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Th1Temperature")
                        .HasColumnName("th1_temperature")
                        .HasColumnType("REAL");

                    b.Property<double?>("Th2Temperature")
                        .HasColumnName("th2_temperature")
                        .HasColumnType("REAL");

                    b.Property<double?>("Th3Temperature")
                        .HasColumnName("th3_temperature")
                        .HasColumnType("REAL");

                    b.Property<double?>("Th4Temperature")
                        .HasColumnName("th4_temperature")
                        .HasColumnType("REAL");

                    b.Property<double?>("Th5Temperature")
                        .HasColumnName("th5_temperature")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    b.ToTable("thermistor_measurements");
                });

            // Login records. Username has no unique index, so the database accepts duplicate
            // usernames. Password and Token are stored in plain text-affinity columns whose
            // content is set by application code.
            modelBuilder.Entity("Maglink.Dbsch.Users", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Both admin flags are non-nullable and written as false unless set.
                    b.Property<bool>("IsAdmin")
                        .HasColumnName("is_admin")
                        .HasColumnType("bool");

                    b.Property<bool>("IsSuperAdmin")
                        .HasColumnName("is_super_admin")
                        .HasColumnType("bool");

                    b.Property<string>("Password")
                        .HasColumnName("password")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Token")
                        .HasColumnName("token")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Username")
                        .HasColumnName("username")
                        .HasColumnType("varchar(255)");

                    b.HasKey("Id");

                    b.ToTable("users");
                });

            // Relationships are declared after all entity blocks so that every referenced type is
            // already defined. This block adds to the LldShutdowns entity configured above.
            modelBuilder.Entity("Maglink.Dbsch.LldShutdowns", b =>
                {
                    // Optional one-to-many relationship: LldsId is nullable, so a shutdown can
                    // exist without a detector. Llds exposes the collection LldShutdowns, but the
                    // dependent has no navigation back.
                    b.HasOne("Maglink.Dbsch.Llds")
                        .WithMany("LldShutdowns")
                        .HasForeignKey("LldsId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    // All three relay relationships are optional because their foreign keys are
                    // nullable long. Each principal exposes a Relays collection.
                    b.HasOne("Maglink.Dbsch.Llds")
                        .WithMany("Relays")
                        .HasForeignKey("LldsId");

                    b.HasOne("Maglink.Dbsch.Sensors")
                        .WithMany("Relays")
                        .HasForeignKey("SensorsId");

                    b.HasOne("Maglink.Dbsch.Tanks")
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    // Strapping table details belong to a table through the nullable
                    // StraptablesId, and are reachable through the Details collection.
                    b.HasOne("Maglink.Dbsch.Straptables")
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    // A tank has a Straptable navigation but the strapping table has no collection
                    // of tanks, hence WithMany() with no argument. The key is nullable, so a tank
                    // can have no table.
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
