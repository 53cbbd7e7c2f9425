using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Valdelio.Migrations
{
    public partial class WaterFloatsType:Migration
    {
        /// <summary>
        /// Describes the whole model as it stood once this migration was applied. EF Core compares
        /// this model against the current entity classes when it scaffolds the next migration, so
        /// any hand edit here that does not match what Up actually built will produce a wrong diff
        /// next time.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // This records the tooling version that generated the model. It is metadata only and
            // has no effect on the SQLite schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Entities are named by string rather than by CLR type. This keeps the snapshot valid
            // even after the classes are later renamed or changed. The same name string must be
            // used again in the relationship blocks at the end of the method.
            modelBuilder.Entity("Maglink.Dbsch.Calibrations", b =>
            {
                // Every table except notifications_contacts has this shape of key: a long mapped
                // to SQLite INTEGER and generated on add. SQLite assigns the value, so new
                // entities must leave Id at 0 and EF reads the assigned key back after insert.
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // Time-like values in this table are plain longs in bigint columns. They are
                // written and read as numbers, with no DateTime conversion, so the code that uses
                // them decides their unit.
                b.Property<long?>("CalculatedOn")
                    .HasColumnName("calculated_on")
                    .HasColumnType("bigint");

                b.Property<long?>("CalibrationStatus")
                    .HasColumnName("calibration_status")
                    .HasColumnType("INTEGER");

                b.Property<double?>("CompletedPercent")
                    .HasColumnName("completed_percent")
                    .HasColumnType("REAL");

                // The DateTime? audit columns are declared as "datetime". SQLite gives that
                // declared type NUMERIC affinity, but the SQLite provider writes DateTime values
                // as text, so queries that compare these columns work on text.
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnName("created_at")
                    .HasColumnType("datetime");

                // A nullable deleted_at appears on most tables. This model declares no query
                // filter, so rows with deleted_at set are still returned unless each query
                // excludes them.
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

                // This is only a plain nullable column. The model declares no relationship from
                // calibrations to straptables, so the database does not check that the referenced
                // row exists.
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

                // A named, non-unique index. Many calibration rows may share one tank number, and
                // rows with a null tank number are allowed too.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_calibrations_tank_number");

                b.ToTable("calibrations");
            });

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

                // In SQLite, varchar(255) gets TEXT affinity and the length is not enforced.
                // Longer strings are stored whole unless the application limits them.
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

                // This is the only unique index in the model besides the primary keys. Inserting a
                // second row with the same country code fails with a constraint error. In SQLite a
                // unique index still allows several NULL codes.
                b.HasIndex("CountryCode")
                    .IsUnique();

                b.ToTable("countries");
            });

            modelBuilder.Entity("Maglink.Dbsch.DailyReconciliations", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // Every measured quantity in the reconciliation is a nullable REAL. Code that sums
                // or compares these columns has to handle null as well as zero.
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

                // The event flag is stored as a bare integer. This model gives no meaning to its
                // values.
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

            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // The bool columns use the declared type "bool", which SQLite treats with NUMERIC
                // affinity. The provider stores the values as 0 and 1.
                b.Property<bool>("Aborted")
                    .HasColumnName("aborted")
                    .HasColumnType("bool");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnName("created_at")
                    .HasColumnType("datetime");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnName("deleted_at")
                    .HasColumnType("datetime");

                // The property and column names differ here. The property DeliveryDensity maps to
                // final_delivered_density, and the next three properties follow the same pattern.
                // Raw SQL must use the column names. Renaming the property does not rename the
                // column as long as HasColumnName keeps the old name.
                b.Property<double>("DeliveryDensity")
                    .HasColumnName("final_delivered_density")
                    .HasColumnType("REAL");

                // DeliveryNetVolume is backed by final_delivered_volume_comp, while
                // FinalDeliveredVolume further down is backed by final_delivered_volume. These are
                // two separate columns.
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

                // This named index covers the primary key column Id, not eltano_on, whatever
                // its name says. Queries filtering on eltano_on get no index from it.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_deliveries_eltano");

                // A non-unique lookup by tank. Several deliveries per tank are expected.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_deliveries_tank_number");

                b.ToTable("deliveries");
            });

            modelBuilder.Entity("Maglink.Dbsch.Detections", b =>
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

                b.HasIndex("Serial")
                    .HasDatabaseName("idx_detections_serial");

                b.ToTable("detections");
            });

            modelBuilder.Entity("Maglink.Dbsch.FileRecords", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // These four longs are non-nullable. A file record always stores a record id, a
                // record type, a file record id and a file type, and each is 0 if never set.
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

                // This index is non-unique, so several rows may share one file_record_id.
                b.HasIndex("FileRecordId")
                    .HasDatabaseName("idx_file_records_file_record_id");

                b.ToTable("file_records");
            });

            modelBuilder.Entity("Maglink.Dbsch.HoseMaps", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // A hose row references up to two tanks, each with its own offset. Both tank
                // numbers are plain nullable columns with no foreign key to tanks.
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

            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // In leakages, aborted, passed and valid are nullable bools. A row can therefore
                // be in three states for each flag: true, false, or not yet set.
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

                b.Property<long?>("LeakThreshold")
                    .HasColumnName("leak_threshold")
                    .HasColumnType("INTEGER");

                b.Property<bool?>("Passed")
                    .HasColumnName("passed")
                    .HasColumnType("bool");

                b.Property<string>("Reason")
                    .HasColumnName("reason")
                    .HasColumnType("varchar(255)");

                // The two regression values are stored as they were computed. Nothing in the
                // schema ties them to the initial and final readings in the same row.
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

                // As in deliveries, this named index is on the primary key Id.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_leakages_id");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_leakages_tank_number");

                b.ToTable("leakages");
            });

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

                // The property is LeakRateThreshold but the column is "threshold".
                // UserLeakRateThreshold maps to "user_threshold" in the same way.
                b.Property<double?>("LeakRateThreshold")
                    .HasColumnName("threshold")
                    .HasColumnType("REAL");

                b.Property<long?>("LeakResult")
                    .HasColumnName("leak_result")
                    .HasColumnType("INTEGER");

                // The LLD number and the three status fields are non-nullable longs. An alarm row
                // always carries them, defaulting to 0 when not assigned.
                b.Property<long>("LldNumber")
                    .HasColumnName("lld_number")
                    .HasColumnType("INTEGER");

                // lld_status, lld_status_set and lld_status_clear are kept as separate integers.
                // The schema stores all three as given and does not derive one from the others.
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

                // This named index is on Id, not on eltano_on.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_lld_alarms_eltano");

                b.HasIndex("LldNumber")
                    .HasDatabaseName("idx_lld_alarms_lld_number");

                // Indexed for lookups and range scans by measurement time.
                b.HasIndex("MeasuredOn")
                    .HasDatabaseName("idx_lld_alarms_measured_on");

                b.ToTable("lld_alarms");
            });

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

                // In this table the property LeakRate maps to a column named "rate", not
                // "leak_rate" as in lld_alarms. SQL that spans both tables must use the right
                // column in each.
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

                // The property LldsId maps to the column lld_id. It is the foreign key declared in
                // the LldShutdowns relationship block below.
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

                // This index has no explicit name, so EF names it by convention. It backs the
                // foreign key lookup on lld_id.
                b.HasIndex("LldsId");

                b.ToTable("lld_shutdowns");
            });

            modelBuilder.Entity("Maglink.Dbsch.Llds", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // AutoLeakTestEnabled and Enabled are non-nullable bools, so a new row gets false
                // unless they are set.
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

                // The mask is stored as a plain integer. The schema does not check which bits are
                // set.
                b.Property<long?>("ShutdownEnableMask")
                    .HasColumnName("shutdown_enable_mask")
                    .HasColumnType("INTEGER");

                // The tank number is a plain column with no declared relationship to tanks.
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

                // Measurements keep both tank_id and tank_number, and neither is a declared
                // foreign key. The two values are not kept consistent by the database.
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

                // This is the only index on measurements. Queries by tank scan the table.
                b.HasIndex("MeasuredOn")
                    .HasDatabaseName("idx_measurements_measured_on");

                b.ToTable("measurements");
            });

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

                // Email, Print and Sms are non-nullable flags for each delivery channel of a
                // notification.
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

            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
            {
                // This join table has no Id. Its key is the pair of columns.
                b.Property<long>("NotificationId")
                    .HasColumnName("notification_id")
                    .HasColumnType("INTEGER");

                b.Property<long>("ContactId")
                    .HasColumnName("contact_id")
                    .HasColumnType("INTEGER");

                // The composite key stops the same notification–contact pair from being stored
                // twice. Adding a duplicate throws on save. No foreign keys are declared, so
                // either id may point to a row that does not exist.
                b.HasKey("NotificationId", "ContactId");

                b.ToTable("notifications_contacts");
            });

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

                // "group" and, further down, "order" are SQL keywords. EF quotes them in the SQL
                // it generates, but hand-written SQL must quote them too.
                b.Property<string>("Group")
                    .HasColumnName("group")
                    .HasColumnType("varchar(255)");

                b.Property<string>("Json")
                    .HasColumnName("json")
                    .HasColumnType("varchar(255)");

                // Setting a default together with ValueGeneratedOnAdd means that when the value is
                // the CLR default, false, EF leaves the column out of the INSERT and the database
                // default is used. Both are false here, so the stored result is the same.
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

                // In options the date-time value is a long in an INTEGER column. In settings the
                // column of the same name is a DateTime. Code that copies between the two tables
                // has to convert.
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

                // ColorKey and Enabled are non-nullable, unlike the other product type fields.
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

                b.HasKey("Id");

                // A non-unique index on key, so the database does not stop two product types from
                // sharing one key.
                b.HasIndex("Key")
                    .HasDatabaseName("idx_product_types_key");

                b.ToTable("product_types");
            });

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

                // The column name keeps its upper-case part, external_OM4. Hand-written SQL must
                // match it as written.
                b.Property<bool>("ExternalOM4")
                    .HasColumnName("external_OM4")
                    .HasColumnType("bool");

                b.Property<bool>("Internal")
                    .HasColumnName("internal")
                    .HasColumnType("bool");

                // A relay row can point at an LLD, a sensor or a tank through three optional
                // foreign keys. The schema does not require exactly one of them to be set.
                b.Property<long?>("LldsId")
                    .HasColumnName("lld_id")
                    .HasColumnType("INTEGER");

                b.Property<long?>("RelayNumber")
                    .HasColumnName("relay_number")
                    .HasColumnType("INTEGER");

                b.Property<long?>("SensorsId")
                    .HasColumnName("sensors_id")
                    .HasColumnType("INTEGER");

                // The property TanksId maps to the column tank_id.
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

                // The three unnamed indexes get conventional names and back the three relay
                // foreign keys.
                b.HasIndex("LldsId");

                b.HasIndex("SensorsId");

                b.HasIndex("TanksId");

                b.ToTable("relays");
            });

            modelBuilder.Entity("Maglink.Dbsch.Sales", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // Complete is non-nullable and defaults to false on insert.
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

                // The index is named idx_sales_open but covers fueling_position only. It does not
                // include the complete flag.
                b.HasIndex("FuelingPosition")
                    .HasDatabaseName("idx_sales_open");

                // This named index is on Id.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_sales_eltano");

                b.ToTable("sales");
            });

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

                // These columns use PascalCase names, unlike the snake_case used elsewhere. SQL
                // that touches scheduled_tests must use these exact names.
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

                // Time and Type are required longs here, while most tables keep times as nullable
                // bigints.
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

                // As with LLD and probe alarms, the set and clear fields are required longs while
                // the current status is nullable.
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

                // This named index is on Id.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_sensor_alarms_eltano");

                b.HasIndex("MeasuredOn")
                    .HasDatabaseName("idx_sensor_alarms_measured_on");

                b.HasIndex("SensorNumber")
                    .HasDatabaseName("idx_sensor_alarms_sensor_number");

                b.ToTable("sensor_alarms");
            });

            modelBuilder.Entity("Maglink.Dbsch.Sensors", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // Each of the two channels has its own position, relay number, relay flags and
                // threshold. Relay numbers here are plain values, separate from the relays table.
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

                // In settings the key is a string. In notifications and product_types it is a
                // number. No index or uniqueness rule applies to it.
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

                // The property FinalDeliveryVolume maps to final_delivered_volume, and
                // FinalDeliveryVolumeComp maps to final_delivered_volume_comp.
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

                // This named index is on Id.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_shifts_eltano");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_shifts_tank_number");

                b.ToTable("shifts");
            });

            modelBuilder.Entity("Maglink.Dbsch.Spoolers", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // The body is declared TEXT rather than varchar(255), the only free-length column
                // besides those in countries.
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

                // Valid is a required long stored as bigint, not a bool.
                b.Property<long>("Valid")
                    .HasColumnName("valid")
                    .HasColumnType("bigint");

                b.HasKey("Id");

                b.ToTable("spoolers");
            });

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

                // Each strap table row keeps its values both in the unit used at import and in mm
                // or litres. The schema stores both as given and does not recompute one from the
                // other.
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

                // The property StraptablesId maps to the column straptable_id and is the foreign
                // key to straptables declared below.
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

                // This named index backs the strap table foreign key. Looking up all detail rows
                // of one table uses it.
                b.HasIndex("StraptablesId")
                    .HasDatabaseName("idx_straptable_details");

                b.ToTable("straptable_details");
            });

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

                // The upload time is a long, like the other numeric times, and is not a DateTime.
                b.Property<long?>("UploadedOn")
                    .HasColumnName("uploaded_on")
                    .HasColumnType("INTEGER");

                b.Property<long?>("VolumeUnit")
                    .HasColumnName("volume_unit")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.ToTable("straptables");
            });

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

                // In tank_alarms, temperature_comp is declared INTEGER and typed long.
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

                // This named index is on Id.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_tank_alarms_eltano");

                b.HasIndex("MeasuredOn")
                    .HasDatabaseName("idx_tank_alarms_measured_on");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_tank_alarms_tank_number");

                b.ToTable("tank_alarms");
            });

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

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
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

                // The four level alarm thresholds and the water alarm are nullable REALs, so each
                // can be left unset on its own. The schema does not check their order.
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

                // StraptableId is the only foreign key on tanks and is bound to the Straptable
                // navigation below. It is optional, so a tank may have no strap table.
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

                // This unnamed index gets a conventional name and backs the foreign key to
                // straptables.
                b.HasIndex("StraptableId");

                // Tank numbers are indexed but not unique, so the database allows two tanks with
                // the same number.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_tanks_tank_number");

                b.ToTable("tanks");
            });

            modelBuilder.Entity("Maglink.Dbsch.Users", b =>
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

                // Password and token are plain varchar columns. The schema does not restrict what
                // is stored in them.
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

            // Relationships are declared in separate blocks after all the entities. Every entity
            // they refer to must already be defined above by the same name string.
            modelBuilder.Entity("Maglink.Dbsch.LldShutdowns", b =>
            {
                // A null navigation means the shutdown has no reference back to its LLD, while
                // Llds exposes the LldShutdowns collection. The foreign key is optional, so by
                // EF's default for optional relationships, deleting an LLD that has tracked
                // shutdowns sets their lld_id to null rather than deleting them.
                b.HasOne("Maglink.Dbsch.Llds", null)
                    .WithMany("LldShutdowns")
                    .HasForeignKey("LldsId");
            });

            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
            {
                // Each of the three relay relationships is optional and independent. The
                // collection names must match the navigation properties on Llds, Sensors and
                // Tanks.
                b.HasOne("Maglink.Dbsch.Llds", null)
                    .WithMany("Relays")
                    .HasForeignKey("LldsId");

                b.HasOne("Maglink.Dbsch.Sensors", null)
                    .WithMany("Relays")
                    .HasForeignKey("SensorsId");

                b.HasOne("Maglink.Dbsch.Tanks", null)
                    .WithMany("Relays")
                    .HasForeignKey("TanksId");
            });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
            {
                // Details is the collection navigation on Straptables. Detail rows whose
                // straptable_id is null belong to no table.
                b.HasOne("Maglink.Dbsch.Straptables", null)
                    .WithMany("Details")
                    .HasForeignKey("StraptablesId");
            });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
            {
                // This relationship has a navigation on the tank side only, Straptable. WithMany()
                // with no argument means Straptables has no collection of tanks, so one strap
                // table can be shared by many tanks.
                b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                    .WithMany()
                    .HasForeignKey("StraptableId");
            });
        }
    }
}
