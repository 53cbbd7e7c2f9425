using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

namespace Valdelio.Migrations
{
    public partial class TidyUpLldCalibration : Migration
    {
        /// <summary>
        /// Rebuilds the full model snapshot as it stands after this migration. EF Core diffs this
        /// snapshot against the live model to work out the next migration, so it must match the
        /// entity classes exactly. Hand edits here make the next generated migration add, drop or
        /// alter columns that were never really changed.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The ProductVersion annotation records the EF Core tooling that wrote the snapshot.
            // EF Core compares snapshots by model shape, and this string does not change any table
            // or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Every time or epoch-like field in this table (calculated_on, initial_time,
            // final_time) is stored as a bigint integer rather than a datetime. Only the created,
            // updated and deleted stamps use datetime. Do not mix the two when comparing values.
            modelBuilder.Entity("Valdelio.Dbsch.Calibrations", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // The bigint type name is kept only as declared text. SQLite gives it INTEGER
                    // affinity, so it holds the same 64-bit values as the INTEGER columns.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnName("calculated_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnName("calibration_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("CompletedPercent")
                        .HasColumnName("completed_percent")
                        .HasColumnType("REAL");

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

                    // straptable_id here is a plain column with no relationship configured. Unlike
                    // Tanks.StraptableId, deleting a straptable leaves calibration rows pointing
                    // at a missing id.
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

                    // TankNumber is indexed but not unique, so a tank can have many calibration
                    // rows. Lookups by tank number use this index.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_calibrations_tank_number");

                    b.ToTable("calibrations");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Contacts", b =>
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

            modelBuilder.Entity("Valdelio.Dbsch.Countries", b =>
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

                    // This is the only unique index on a non-key column in the snapshot. A second
                    // row with the same country_code fails on insert. SQLite treats NULLs as
                    // distinct, so several rows with a null code are still allowed.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            modelBuilder.Entity("Valdelio.Dbsch.DailyReconciliations", b =>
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

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_daily_reconciliations_tank_number");

                    b.ToTable("daily_reconciliations");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Aborted is non-nullable bool, so EF Core writes false when it is unset.
                    // Leakages.Aborted at 663 is nullable, so the two tables differ in what an
                    // unknown value looks like.
                    b.Property<bool>("Aborted")
                        .HasColumnName("aborted")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // From here on the property names differ from their column names.
                    // DeliveryDensity maps to final_delivered_density, DeliveryNetVolume maps to
                    // final_delivered_volume_comp, and so on. Raw SQL must use the column names.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnName("final_delivered_density")
                        .HasColumnType("REAL");

                    // The net volume lives in final_delivered_volume_comp. The uncompensated
                    // figure, FinalDeliveredVolume at 292, is a separate nullable column. Do not
                    // swap the two.
                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnName("final_delivered_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<double>("DeliveryTemperature")
                        .HasColumnName("final_delivered_temperature")
                        .HasColumnType("REAL");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnName("final_delivered_weight")
                        .HasColumnType("REAL");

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

                    // The index named for eltano is built on Id, not on eltano_on. Id is
                    // already the primary key, so this index duplicates key lookups. Any query
                    // filtering by eltano_on gets no help from it. The same pattern appears for
                    // lld_alarms, sales, sensor_alarms, shifts and tank_alarms.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Detections", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Capability")
                        .HasColumnName("capability")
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

                    b.Property<long?>("Device")
                        .HasColumnName("device")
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

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // Serial is indexed without uniqueness, so the same serial can be recorded
                    // more than once.
                    b.HasIndex("Serial")
                        .HasDatabaseName("idx_detections_serial");

                    b.ToTable("detections");
                });

            modelBuilder.Entity("Valdelio.Dbsch.FileRecords", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Every field here is non-nullable, so an unset value is stored as 0 or false.
                    // DbRecordType names which table DbRecordId belongs to. It is a polymorphic
                    // link, and no foreign key backs it.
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

                    // Lookups go by FileRecordId. It is not unique, so one file record may map to
                    // several database rows.
                    b.HasIndex("FileRecordId")
                        .HasDatabaseName("idx_file_records_file_record_id");

                    b.ToTable("file_records");
                });

            modelBuilder.Entity("Valdelio.Dbsch.HoseMaps", b =>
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

                    // A hose can draw from two tanks. BlendRatio and the two offsets go with
                    // TankNumber1 and TankNumber2. Neither tank number is tied to the tanks table
                    // by a key.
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

            modelBuilder.Entity("Valdelio.Dbsch.HourlyReconciliations", b =>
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

            modelBuilder.Entity("Valdelio.Dbsch.Leakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("Aborted")
                        .HasColumnName("aborted")
                        .HasColumnType("bool");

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

                    // The leak threshold is stored as an integer, while LldAlarms and LldLeakages
                    // keep their thresholds as REAL. Fractional values are therefore lost here.
                    b.Property<long?>("LeakThreshold")
                        .HasColumnName("leak_threshold")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("Passed")
                        .HasColumnName("passed")
                        .HasColumnType("bool");

                    b.Property<string>("Reason")
                        .HasColumnName("reason")
                        .HasColumnType("varchar(255)");

                    // RegressionM and RegressionQ are the slope and intercept of the fitted line,
                    // y = m·x + q. For example, m = -0.2 and q = 1000 give 998 at x = 10.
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

                    // idx_leakages_id duplicates the primary key index on Id.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_leakages_id");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            modelBuilder.Entity("Valdelio.Dbsch.LldAlarms", b =>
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

                    // LeakRateThreshold maps to the column threshold and UserLeakRateThreshold
                    // maps to user_threshold. The property names and the column names differ here.
                    b.Property<double?>("LeakRateThreshold")
                        .HasColumnName("threshold")
                        .HasColumnType("REAL");

                    b.Property<long?>("LeakResult")
                        .HasColumnName("leak_result")
                        .HasColumnType("INTEGER");

                    // LldNumber and the three status fields are non-nullable, so they are 0
                    // whenever a value is not supplied. The set and clear fields appear to hold
                    // bits that changed, next to the current LldStatus.
                    b.Property<long>("LldNumber")
                        .HasColumnName("lld_number")
                        .HasColumnType("INTEGER");

                    b.Property<long>("LldStatus")
                        .HasColumnName("lld_status")
                        .HasColumnType("INTEGER");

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

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_lld_alarms_eltano");

                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_lld_alarms_lld_number");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_lld_alarms_measured_on");

                    b.ToTable("lld_alarms");
                });

            modelBuilder.Entity("Valdelio.Dbsch.LldLeakages", b =>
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

                    // Here LeakRate maps to the column rate, while in lld_alarms the same property
                    // maps to leak_rate. A single mapping cannot be shared between the two tables.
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

            modelBuilder.Entity("Valdelio.Dbsch.LldShutdowns", b =>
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

                    // LldsId maps to the column lld_id, which is the foreign key declared at 2450.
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

                    // Index created by convention for the LldsId foreign key, so it has no
                    // explicit name.
                    b.HasIndex("LldsId");

                    b.ToTable("lld_shutdowns");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Llds", b =>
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

                    // This value is stored as a single integer and appears to be a bit mask. Each
                    // enabled shutdown sets its own bit, for example 5 means bits 0 and 2 are set.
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

                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_llds_lld_number");

                    b.ToTable("llds");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Measurements", b =>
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

                    // TankId is a loose column with no relationship configured. Both TankId and
                    // TankNumber exist, so rows may be matched to a tank by either one.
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

                    // Measurements are indexed only by MeasuredOn, so time-range queries are fast
                    // while lookups by tank number scan the table.
                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_measurements_measured_on");

                    b.ToTable("measurements");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Notifications", b =>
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

            modelBuilder.Entity("Valdelio.Dbsch.NotificationsContacts", b =>
                {
                    // There is no surrogate Id and no ValueGeneratedOnAdd, so callers must supply
                    // both keys. The composite key rejects a duplicate notification and contact
                    // pair. No foreign keys are configured, so orphaned pairs are possible.
                    b.Property<long>("NotificationId")
                        .HasColumnName("notification_id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ContactId")
                        .HasColumnName("contact_id")
                        .HasColumnType("INTEGER");

                    // Key order is NotificationId then ContactId. The key index serves lookups by
                    // notification first, but not by contact alone.
                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Options", b =>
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

                    // Group and Order are SQL keywords as column names. Hand-written SQL has to
                    // quote them.
                    b.Property<string>("Group")
                        .HasColumnName("group")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Json")
                        .HasColumnName("json")
                        .HasColumnType("varchar(255)");

                    // With HasDefaultValue(false) the database default is false. EF Core treats a
                    // CLR false as "not set" and lets the default apply, so an explicit false and
                    // an omitted value give the same result here.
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

                    // ValueDateTime is INTEGER in options but datetime in settings at 1750. The
                    // same field name holds different representations in the two tables.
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

            modelBuilder.Entity("Valdelio.Dbsch.ProductTypes", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("CoeffComp")
                        .HasColumnName("coeff_comp")
                        .HasColumnType("REAL");

                    b.Property<long?>("GilbarcoCode")
                        .HasColumnName("gilbarco_code")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Key")
                        .HasColumnName("key")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasColumnType("varchar(255)");

                    b.HasKey("Id");

                    // Key is indexed but not unique, so two product types may share a key and a
                    // lookup can return more than one row.
                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Relays", b =>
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

                    // Each of the three relay foreign keys gets its own index by convention.
                    b.HasIndex("LldsId");

                    b.HasIndex("SensorsId");

                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Sales", b =>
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

                    // idx_sales_open indexes FuelingPosition, despite its name. It serves lookups
                    // of sales by position.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            modelBuilder.Entity("Valdelio.Dbsch.ScheduledTests", b =>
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

                    // Unlike the other tables, these columns keep PascalCase names (DeviceType,
                    // Number, Time, Type). They are non-nullable, so an omitted value is stored as
                    // 0.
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

                    // Time here is INTEGER rather than bigint. The two types have the same storage
                    // in SQLite.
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

            modelBuilder.Entity("Valdelio.Dbsch.SensorAlarms", b =>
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

                    // The set and clear fields are non-nullable while SensorStatus is nullable. A
                    // row always carries both change fields, with 0 when nothing changed.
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

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sensor_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_sensor_alarms_measured_on");

                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensor_alarms_sensor_number");

                    b.ToTable("sensor_alarms");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Sensors", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ChannelANormallyClosed")
                        .HasColumnName("channel_a_normally_closed")
                        .HasColumnType("bool");

                    b.Property<long?>("ChannelAPosition")
                        .HasColumnName("channel_a_position")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ChannelARelayInternal")
                        .HasColumnName("channel_a_relay_internal")
                        .HasColumnType("bool");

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

                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensors_sensor_number");

                    b.ToTable("sensors");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Settings", b =>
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

                    // A setting's Key is text with no unique index, so duplicate keys are not
                    // prevented by the schema.
                    b.Property<string>("Key")
                        .HasColumnName("key")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("Sequence")
                        .HasColumnName("sequence")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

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

            modelBuilder.Entity("Valdelio.Dbsch.Shifts", b =>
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

                    // Property names say Delivery but the columns say delivered, for example
                    // FinalDeliveryVolume maps to final_delivered_volume.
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

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Spoolers", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Body is TEXT with no length, while Subject and Email are declared
                    // varchar(255). SQLite does not enforce either length.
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

                    b.Property<long>("Method")
                        .HasColumnName("method")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Subject")
                        .HasColumnName("subject")
                        .HasColumnType("varchar(255)");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // Valid is a bigint number here, not a bool as in Leakages.
                    b.Property<long>("Valid")
                        .HasColumnName("valid")
                        .HasColumnType("bigint");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            modelBuilder.Entity("Valdelio.Dbsch.StraptableDetails", b =>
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

                    // idx_straptable_details serves loading every row of one straptable through
                    // its foreign key.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Straptables", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    // The separators are stored as integer codes, not characters.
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

                    b.Property<long?>("UploadedOn")
                        .HasColumnName("uploaded_on")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("VolumeUnit")
                        .HasColumnName("volume_unit")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("straptables");
                });

            modelBuilder.Entity("Valdelio.Dbsch.TankAlarms", b =>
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

                    b.Property<long?>("TankId")
                        .HasColumnName("tank_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Temperature")
                        .HasColumnName("temperature")
                        .HasColumnType("REAL");

                    // TemperatureComp is INTEGER here but REAL in measurements at 1165. Copying a
                    // value across truncates its fraction.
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

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_tank_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_tank_alarms_measured_on");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tank_alarms_tank_number");

                    b.ToTable("tank_alarms");
                });

            modelBuilder.Entity("Valdelio.Dbsch.TankGroups", b =>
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

            modelBuilder.Entity("Valdelio.Dbsch.Tanks", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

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

                    // These four alarm thresholds (H, HH, L, LL) are nullable, so an unset limit
                    // is NULL rather than 0.
                    b.Property<double?>("AlarmH")
                        .HasColumnName("alarm_h")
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

                    b.Property<bool>("Enabled")
                        .HasColumnName("enabled")
                        .HasColumnType("bool");

                    b.Property<double?>("EvaporationFactor")
                        .HasColumnName("evaporation_factor")
                        .HasColumnType("REAL");

                    b.Property<long?>("HighCalibrationSegment")
                        .HasColumnName("high_calibration_segment")
                        .HasColumnType("INTEGER");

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

                    b.Property<long?>("MaxCalibrationCycles")
                        .HasColumnName("max_calibration_cycles")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("MaxLevel")
                        .HasColumnName("max_level")
                        .HasColumnType("REAL");

                    b.Property<double?>("MaxVolume")
                        .HasColumnName("max_volume")
                        .HasColumnType("REAL");

                    b.Property<long?>("NumberOfCalibrationSegments")
                        .HasColumnName("number_of_calibration_segments")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("OffsetProduct")
                        .HasColumnName("offset_product")
                        .HasColumnType("REAL");

                    b.Property<double?>("OffsetWater")
                        .HasColumnName("offset_water")
                        .HasColumnType("REAL");

                    b.Property<long?>("ProbeType")
                        .HasColumnName("probe_type")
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

                    b.HasIndex("StraptableId");

                    // TankNumber is not unique, so two tanks could share a number.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tanks_tank_number");

                    b.ToTable("tanks");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Users", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsAdmin")
                        .HasColumnName("is_admin")
                        .HasColumnType("bool");

                    b.Property<bool>("IsSuperAdmin")
                        .HasColumnName("is_super_admin")
                        .HasColumnType("bool");

                    // Password and Token are plain varchar(255) columns. The schema does not limit
                    // or transform what is stored in them.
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

            // Relationships are declared after every entity so that each principal type is already
            // known when a foreign key points at it. The null navigation name means LldShutdowns
            // holds no reference back to Llds, and only the Llds side has a LldShutdowns
            // collection.
            modelBuilder.Entity("Valdelio.Dbsch.LldShutdowns", b =>
                {
                    // No IsRequired call is made and LldsId is long?, so a shutdown row can exist
                    // with no parent LLD. No delete behaviour is given, so EF Core's default for
                    // an optional relationship applies when the LLD row is removed.
                    b.HasOne("Valdelio.Dbsch.Llds", null)
                        .WithMany("LldShutdowns")
                        .HasForeignKey("LldsId");
                });

            // Relays has three independent optional parents. A relay row may point at an LLD, a
            // sensor, a tank, any mix of them, or none at all. The model has no rule that exactly
            // one of them is set.
            modelBuilder.Entity("Valdelio.Dbsch.Relays", b =>
                {
                    b.HasOne("Valdelio.Dbsch.Llds", null)
                        .WithMany("Relays")
                        .HasForeignKey("LldsId");

                    // The property is SensorsId but its column is sensors_id, while the other two
                    // foreign keys map to lld_id and tank_id. Keep these names exactly as they are
                    // when touching the mapping.
                    b.HasOne("Valdelio.Dbsch.Sensors", null)
                        .WithMany("Relays")
                        .HasForeignKey("SensorsId");

                    // The foreign key property is TanksId, while the column at 1378 is tank_id.
                    // Queries written in SQL must use tank_id.
                    b.HasOne("Valdelio.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            modelBuilder.Entity("Valdelio.Dbsch.StraptableDetails", b =>
                {
                    // StraptableDetails.StraptablesId uses the column straptable_id, and the index
                    // at 1986 covers it. Details are reached only through Straptables.Details.
                    b.HasOne("Valdelio.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            // Tanks has its own Straptable navigation but the straptable has no matching
            // collection, hence WithMany() with no argument. The index at 2410 on StraptableId is
            // the one EF Core creates by convention for this foreign key, so it has no explicit
            // name.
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
