using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class ChangeNotificationLabel : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Describes the whole model as it stands once this migration has run. EF Core compares it
        /// with the model of the next migration to work out what that migration must change.
        /// Editing it changes what later migrations produce, not the database itself.
        /// </summary>
        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // The Calibrations entity is mapped to the "calibrations" table. StraptableId is a
            // plain column here with no relationship declared, so the database enforces no link to
            // straptables for it, unlike tanks.straptable_id.
            modelBuilder.Entity("Maglink.Dbsch.Calibrations",
                b =>
                {
                    // Every table's key follows the same pattern: a long generated on insert and
                    // stored as INTEGER. In SQLite an INTEGER primary key takes the next rowid
                    // when none is given, so new rows should leave Id at 0.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // The "bigint" type name, used here and in other *_time and *_on columns,
                    // gives SQLite integer affinity just as INTEGER does. The two names store
                    // values the same way. Only the declared type text differs, and EF Core
                    // compares that text when it looks for changes.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnType("bigint")
                        .HasColumnName("calculated_on");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("calibration_status");

                    b.Property<double?>("CompletedPercent")
                        .HasColumnType("REAL")
                        .HasColumnName("completed_percent");

                    // The created_at, updated_at and deleted_at columns are nullable in every
                    // table that has them. Nothing in this model fills them in, so whether they
                    // are set depends on the code that writes the rows.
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

                    // The index name is given explicitly. Renaming it here would make the next
                    // migration drop the index and create it again.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_calibrations_tank_number");

                    b.ToTable("calibrations");
                });

            modelBuilder.Entity("Maglink.Dbsch.Contacts",
                b =>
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

                    // varchar(255) is the declared type, but SQLite does not enforce the length,
                    // so longer strings are stored whole.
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

                    b.ToTable("contacts");
                });

            // The Countries entity is mapped to the "countries" table.
            modelBuilder.Entity("Maglink.Dbsch.Countries",
                b =>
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

                    // This unique index makes a second row with the same country_code fail on
                    // insert. SQLite treats NULLs as distinct, so several rows may still have a
                    // NULL code. No name is given, so EF Core uses its default naming for the
                    // index.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            // One row per reconciliation period and tank. Every measurement column is nullable, so
            // a row can be saved before all of its figures are known.
            modelBuilder.Entity("Maglink.Dbsch.DailyReconciliations",
                b =>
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

                    // EventFlag is stored as a plain integer, and this model gives no meaning to
                    // its values.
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

            // The Deliveries entity is mapped to the "deliveries" table.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // Aborted and the four Delivery* values are non-nullable. An insert that does
                    // not set them stores false and 0.0, not NULL.
                    b.Property<bool>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    // The property name and the column name differ here: DeliveryDensity reads
                    // final_delivered_density. Renaming either side alone breaks the mapping to
                    // existing data.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_density");

                    // DeliveryNetVolume is mapped to final_delivered_volume_comp, not to a column
                    // named after the property. The uncompensated figure is the separate
                    // FinalDeliveredVolume column.
                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");

                    b.Property<double>("DeliveryTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_temperature");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_weight");

                    // EltanoOn is stored as a bigint like the other *_on columns. The same name
                    // appears in the alarms, measurements, sales and shifts tables.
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

                    // This named index covers Id, which is already the key. Its name has to stay
                    // as it is, or the next migration will rebuild the index.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            modelBuilder.Entity("Maglink.Dbsch.Detections",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<long?>("Capability")
                        .HasColumnType("INTEGER")
                        .HasColumnName("capability");

                    b.Property<double?>("CoeffA")
                        .HasColumnType("REAL")
                        .HasColumnName("coeff_A");

                    b.Property<double?>("CoeffB")
                        .HasColumnType("REAL")
                        .HasColumnName("coeff_B");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("description");

                    b.Property<long?>("Device")
                        .HasColumnType("INTEGER")
                        .HasColumnName("device");

                    // DeviceServer is the only non-nullable device field in this table. An insert
                    // that does not set it stores 0.
                    b.Property<long>("DeviceServer")
                        .HasColumnType("INTEGER")
                        .HasColumnName("device_server");

                    b.Property<long?>("Model")
                        .HasColumnType("INTEGER")
                        .HasColumnName("model");

                    b.Property<string>("ModelName")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("model_name");

                    b.Property<long?>("Module")
                        .HasColumnType("INTEGER")
                        .HasColumnName("module");

                    b.Property<long?>("ModuleAddress")
                        .HasColumnType("INTEGER")
                        .HasColumnName("module_address");

                    b.Property<long?>("NumberOfFloats")
                        .HasColumnType("INTEGER")
                        .HasColumnName("number_of_floats");

                    b.Property<long?>("Position")
                        .HasColumnType("INTEGER")
                        .HasColumnName("position");

                    b.Property<double?>("ProbeLength")
                        .HasColumnType("REAL")
                        .HasColumnName("probe_length");

                    b.Property<long?>("ProbeType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_type");

                    b.Property<string>("Serial")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("serial");

                    b.Property<long?>("SoftwareVersion")
                        .HasColumnType("INTEGER")
                        .HasColumnName("software_version");

                    b.Property<long?>("SubPosition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sub_position");

                    b.Property<double?>("Th1Position")
                        .HasColumnType("REAL")
                        .HasColumnName("th1_position");

                    b.Property<double?>("Th2Position")
                        .HasColumnType("REAL")
                        .HasColumnName("th2_position");

                    b.Property<double?>("Th3Position")
                        .HasColumnType("REAL")
                        .HasColumnName("th3_position");

                    b.Property<double?>("Th4Position")
                        .HasColumnType("REAL")
                        .HasColumnName("th4_position");

                    b.Property<double?>("Th5Position")
                        .HasColumnType("REAL")
                        .HasColumnName("th5_position");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    // Serial is indexed for lookup but not declared unique, so two rows may share
                    // a serial.
                    b.HasIndex("Serial")
                        .HasDatabaseName("idx_detections_serial");

                    b.ToTable("detections");
                });

            // The FileRecords entity is mapped to the "file_records" table. Every column is
            // non-nullable, so unset values are stored as 0 or false.
            modelBuilder.Entity("Maglink.Dbsch.FileRecords",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<long>("DbRecordId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("db_record_id");

                    b.Property<long>("DbRecordType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("db_record_type");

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

                    // The index speeds up lookups by file_record_id but does not make it unique.
                    b.HasIndex("FileRecordId")
                        .HasDatabaseName("idx_file_records_file_record_id");

                    b.ToTable("file_records");
                });

            // The HoseMaps entity is mapped to the "hose_maps" table. TankNumber1 and TankNumber2
            // are plain integers with no relationship declared, so no tank row is required for
            // them.
            modelBuilder.Entity("Maglink.Dbsch.HoseMaps",
                b =>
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

                    // Enabled is a nullable bool here, while most other Enabled columns are not
                    // nullable. A row may therefore hold NULL, true or false, and readers must
                    // handle all three.
                    b.Property<bool?>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<long?>("HoseNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("hose_number");

                    b.Property<long?>("LimInputAddress")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lim_input_address");

                    b.Property<long?>("LimInputPosition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lim_input_position");

                    b.Property<double?>("Offset1")
                        .HasColumnType("REAL")
                        .HasColumnName("offset_1");

                    b.Property<double?>("Offset2")
                        .HasColumnType("REAL")
                        .HasColumnName("offset_2");

                    b.Property<long?>("PumpNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("pump_number");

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

            modelBuilder.Entity("Maglink.Dbsch.HourlyReconciliations",
                b =>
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

            // The Leakages entity is mapped to the "leakages" table. Aborted, Passed and Valid are
            // all nullable bools, so a test row can exist before its outcome is recorded.
            modelBuilder.Entity("Maglink.Dbsch.Leakages",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<bool?>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");

                    b.Property<long?>("AutoLeakTestType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_type");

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

                    // LeakThreshold is stored as an integer here, while the leak-rate thresholds
                    // in the line leak detector tables are REAL.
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

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_leakages_id");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            // The LldAlarms entity is mapped to the "lld_alarms" table.
            modelBuilder.Entity("Maglink.Dbsch.LldAlarms",
                b =>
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

                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    b.Property<double?>("LeakRate")
                        .HasColumnType("REAL")
                        .HasColumnName("leak_rate");

                    // LeakRateThreshold is mapped to the column "threshold", and
                    // UserLeakRateThreshold to "user_threshold". Queries written in SQL must use
                    // the column names.
                    b.Property<double?>("LeakRateThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("threshold");

                    b.Property<long?>("LeakResult")
                        .HasColumnType("INTEGER")
                        .HasColumnName("leak_result");

                    b.Property<long>("LldNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_number");

                    // LldStatus and its Set and Clear companions are non-nullable. An insert that
                    // leaves them unset stores 0.
                    b.Property<long>("LldStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_status");

                    b.Property<long>("LldStatusClear")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_status_clear");

                    b.Property<long>("LldStatusSet")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_status_set");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnType("bigint")
                        .HasColumnName("measured_on");

                    b.Property<double?>("ReferencePressure")
                        .HasColumnType("REAL")
                        .HasColumnName("reference_pressure");

                    b.Property<double?>("RunningPressure")
                        .HasColumnType("REAL")
                        .HasColumnName("running_pressure");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("UserLeakRateThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("user_threshold");

                    b.HasKey("Id");

                    // A second index on the key, with a fixed name. Its name has to stay as it is,
                    // or the next migration will rebuild it.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_lld_alarms_eltano");

                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_lld_alarms_lld_number");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_lld_alarms_measured_on");

                    b.ToTable("lld_alarms");
                });

            modelBuilder.Entity("Maglink.Dbsch.LldLeakages",
                b =>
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

                    b.Property<long?>("FinalTime")
                        .HasColumnType("bigint")
                        .HasColumnName("final_time");

                    b.Property<long?>("InitialTime")
                        .HasColumnType("bigint")
                        .HasColumnName("initial_time");

                    // LeakRate is mapped to the column "rate", which differs from the leak_rate
                    // column in lld_alarms.
                    b.Property<double?>("LeakRate")
                        .HasColumnType("REAL")
                        .HasColumnName("rate");

                    b.Property<double?>("LeakRateThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("threshold");

                    b.Property<long?>("LldNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_number");

                    b.Property<double?>("ReferencePressure")
                        .HasColumnType("REAL")
                        .HasColumnName("reference_pressure");

                    b.Property<long?>("Result")
                        .HasColumnType("INTEGER")
                        .HasColumnName("result");

                    b.Property<double?>("RunningPressure")
                        .HasColumnType("REAL")
                        .HasColumnName("running_pressure");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("UserLeakRateThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("user_threshold");

                    b.HasKey("Id");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_lld_leakages_id");

                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_lld_leakages_lld_number");

                    b.ToTable("lld_leakages");
                });

            // LldShutdowns rows point at their line leak detector through LldsId. The relationship
            // itself is declared near the end of this method.
            modelBuilder.Entity("Maglink.Dbsch.LldShutdowns",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<long?>("ActionDelay")
                        .HasColumnType("INTEGER")
                        .HasColumnName("action_delay");

                    b.Property<long?>("ActionType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("action_type");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<long?>("DeviceNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("device_number");

                    b.Property<long?>("DeviceType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("device_type");

                    // The property LldsId is stored in the column "lld_id". The same column name
                    // is used in relays.
                    b.Property<long?>("LldsId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_id");

                    b.Property<long?>("TriggerStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("trigger_status");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    // No name is given for this index, so EF Core names it by its own convention.
                    // It backs the lld_id link.
                    b.HasIndex("LldsId");

                    b.ToTable("lld_shutdowns");
                });

            modelBuilder.Entity("Maglink.Dbsch.Llds",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<bool>("AutoLeakTestEnabled")
                        .HasColumnType("bool")
                        .HasColumnName("auto_leak_test_enabled");

                    b.Property<long?>("AutoLeakTestRepetition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_repetition");

                    b.Property<long?>("AutoLeakTestWarning01")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_warning_01");

                    b.Property<long?>("AutoLeakTestWarning02")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_warning_02");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<long?>("IoSensorAddress")
                        .HasColumnType("INTEGER")
                        .HasColumnName("io_sensor_address");

                    b.Property<long?>("IoSensorPosition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("io_sensor_position");

                    b.Property<long?>("LimStpAddress")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lim_stp_address");

                    b.Property<long?>("LimStpPosition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lim_stp_position");

                    b.Property<double?>("LineBeta")
                        .HasColumnType("REAL")
                        .HasColumnName("line_beta");

                    b.Property<double?>("LineCalibratedBeta")
                        .HasColumnType("REAL")
                        .HasColumnName("line_calibrated_beta");

                    b.Property<double?>("LineLength")
                        .HasColumnType("REAL")
                        .HasColumnName("line_length");

                    b.Property<double?>("LineSegmentVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("line_segment_volume");

                    b.Property<string>("LldDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lld_description");

                    b.Property<long?>("LldNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_number");

                    b.Property<double?>("MinimumDispensingPressure")
                        .HasColumnType("REAL")
                        .HasColumnName("minimum_dispensing_pressure");

                    b.Property<double?>("MinimumTestPressure")
                        .HasColumnType("REAL")
                        .HasColumnName("minimum_test_pressure");

                    b.Property<long?>("RetestLimit")
                        .HasColumnType("INTEGER")
                        .HasColumnName("retest_limit");

                    b.Property<double?>("SensorSpan")
                        .HasColumnType("REAL")
                        .HasColumnName("sensor_span");

                    // ShutdownEnableMask is kept as one integer, so each set bit is read
                    // separately by the code using it.
                    b.Property<long?>("ShutdownEnableMask")
                        .HasColumnType("INTEGER")
                        .HasColumnName("shutdown_enable_mask");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_llds_lld_number");

                    b.ToTable("llds");
                });

            // The Measurements entity is mapped to the "measurements" table. TankId and TankNumber
            // are both plain columns with no relationship declared, so neither is checked against
            // tanks.
            modelBuilder.Entity("Maglink.Dbsch.Measurements",
                b =>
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

                    // Only measured_on is indexed here, so queries by tank number over this table
                    // cannot use an index.
                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_measurements_measured_on");

                    b.ToTable("measurements");
                });

            modelBuilder.Entity("Maglink.Dbsch.Notifications",
                b =>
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

                    // Email, Print and Sms are non-nullable flags. An insert that does not set
                    // them stores false, which turns that channel off.
                    b.Property<bool>("Email")
                        .HasColumnType("bool")
                        .HasColumnName("email");

                    // Key is a nullable integer with no index and no uniqueness, so two
                    // notifications may carry the same key.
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

                    b.ToTable("notifications");
                });

            // NotificationsContacts is a link table keyed on the pair of ids, so one contact can
            // be attached to a notification only once. No foreign keys are declared, so deleting a
            // notification or contact leaves its link rows in place.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts",
                b =>
                {
                    b.Property<long>("NotificationId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("notification_id");

                    b.Property<long>("ContactId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("contact_id");

                    // The key order is notification first and contact second, which suits lookups
                    // by notification_id. A lookup by contact_id alone finds no leading column to
                    // search on.
                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

            modelBuilder.Entity("Maglink.Dbsch.Options",
                b =>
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

                    // "group" and "order" (below) are SQL keywords. EF Core quotes them in
                    // generated SQL, but hand-written SQL must quote them too.
                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");

                    b.Property<string>("Json")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("json");

                    // With ValueGeneratedOnAdd and a database default, EF Core leaves the column
                    // out of an INSERT when the property holds the CLR default. Since that default
                    // is false and the database default is also false, the stored value is the
                    // same either way.
                    b.Property<bool>("OnSensor")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bool")
                        .HasDefaultValue(false)
                        .HasColumnName("on_sensor");

                    b.Property<bool>("OnTank")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bool")
                        .HasDefaultValue(false)
                        .HasColumnName("on_tank");

                    b.Property<long?>("Order")
                        .HasColumnType("INTEGER")
                        .HasColumnName("order");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // Here ValueDateTime is an INTEGER holding a long. In the settings table the
                    // column of the same name is a datetime, so code copying between the two has
                    // to convert.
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

                    b.ToTable("options");
                });

            modelBuilder.Entity("Maglink.Dbsch.ProductTypes",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<double?>("BaseDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("base_density");

                    b.Property<double?>("CoeffComp")
                        .HasColumnType("REAL")
                        .HasColumnName("coeff_comp");

                    // ColorKey and ThermalAlgorithm are non-nullable. An insert that leaves them
                    // unset stores 0.
                    b.Property<long>("ColorKey")
                        .HasColumnType("INTEGER")
                        .HasColumnName("color_key");

                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<long?>("GilbarcoCode")
                        .HasColumnType("INTEGER")
                        .HasColumnName("gilbarco_code");

                    b.Property<long?>("Key")
                        .HasColumnType("INTEGER")
                        .HasColumnName("key");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("name");

                    b.Property<long>("ThermalAlgorithm")
                        .HasColumnType("INTEGER")
                        .HasColumnName("thermal_algorithm");

                    b.HasKey("Id");

                    // Key is indexed but not unique, so several product types may share a key.
                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

            // Relays can point at a line leak detector, a sensor and a tank through three nullable
            // ids. Each may be NULL, and the links are declared at the end of this method.
            modelBuilder.Entity("Maglink.Dbsch.Relays",
                b =>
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

                    b.Property<bool>("ExternalOM4")
                        .HasColumnType("bool")
                        .HasColumnName("external_OM4");

                    b.Property<bool>("Internal")
                        .HasColumnType("bool")
                        .HasColumnName("internal");

                    b.Property<long?>("LldsId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_id");

                    b.Property<long?>("RelayNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("relay_number");

                    // SensorsId is stored as "sensors_id", while the tank link below uses
                    // "tank_id" and the detector link uses "lld_id". The column names do not
                    // follow one pattern.
                    b.Property<long?>("SensorsId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sensors_id");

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

                    b.HasIndex("LldsId");

                    b.HasIndex("SensorsId");

                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            modelBuilder.Entity("Maglink.Dbsch.Sales",
                b =>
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

                    // The name "idx_sales_open" covers only fueling_position. Renaming it makes
                    // the next migration drop the index and create it again.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    // A named index on the key column. Its name has to stay as it is for the same
                    // reason.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            // ScheduledTests uses PascalCase column names such as "DeviceType" and "Time", unlike
            // the other tables. Raw SQL must use this exact spelling.
            modelBuilder.Entity("Maglink.Dbsch.ScheduledTests",
                b =>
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

                    b.Property<long>("DeviceType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("DeviceType");

                    b.Property<long>("Number")
                        .HasColumnType("INTEGER")
                        .HasColumnName("Number");

                    b.Property<double?>("Param1")
                        .HasColumnType("REAL")
                        .HasColumnName("Param1");

                    b.Property<double?>("Param2")
                        .HasColumnType("REAL")
                        .HasColumnName("Param2");

                    b.Property<double?>("Param3")
                        .HasColumnType("REAL")
                        .HasColumnName("Param3");

                    b.Property<double?>("Param4")
                        .HasColumnType("REAL")
                        .HasColumnName("Param4");

                    // Time is a non-nullable INTEGER, so an unset value is stored as 0, not NULL.
                    b.Property<long>("Time")
                        .HasColumnType("INTEGER")
                        .HasColumnName("Time");

                    b.Property<long>("Type")
                        .HasColumnType("INTEGER")
                        .HasColumnName("Type");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.ToTable("scheduled_tests");
                });

            modelBuilder.Entity("Maglink.Dbsch.SensorAlarms",
                b =>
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

                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnType("bigint")
                        .HasColumnName("measured_on");

                    b.Property<double?>("ProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("product_level");

                    b.Property<long?>("SensorNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sensor_number");

                    b.Property<long?>("SensorStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sensor_status");

                    // SensorStatusSet and SensorStatusClear are non-nullable while SensorStatus is
                    // nullable. An alarm row therefore always carries set and clear values, 0 if
                    // none were given.
                    b.Property<long>("SensorStatusClear")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sensor_status_clear");

                    b.Property<long>("SensorStatusSet")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sensor_status_set");

                    b.Property<double?>("SensorValue")
                        .HasColumnType("REAL")
                        .HasColumnName("sensor_value");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("WaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("water_level");

                    b.HasKey("Id");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sensor_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_sensor_alarms_measured_on");

                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensor_alarms_sensor_number");

                    b.ToTable("sensor_alarms");
                });

            modelBuilder.Entity("Maglink.Dbsch.Sensors",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // The channel flags are non-nullable bools, so an insert that leaves them
                    // unset stores false for each.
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

                    // Compliance has a database default of false and is generated on add. A false
                    // value is left out of the INSERT and the default supplies the same value.
                    b.Property<bool>("Compliance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bool")
                        .HasDefaultValue(false)
                        .HasColumnName("compliance");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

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

                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensors_sensor_number");

                    b.ToTable("sensors");
                });

            // The Settings entity is mapped to the "settings" table. Key is a string here, not an
            // integer as in notifications and product_types, and it has no index or uniqueness.
            modelBuilder.Entity("Maglink.Dbsch.Settings",
                b =>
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

                    b.Property<string>("Key")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("key");

                    b.Property<long?>("Sequence")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sequence");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // ValueDateTime is a datetime in this table, unlike the INTEGER column of the
                    // same name in options.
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

                    b.ToTable("settings");
                });

            modelBuilder.Entity("Maglink.Dbsch.Shifts",
                b =>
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

                    // The property is FinalDeliveryVolume, but the column is
                    // final_delivered_volume. The same applies to the Comp variant below.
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

                    // A named index on the key column, kept under this name so the next migration
                    // does not rebuild it.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            // The SldCounters entity is mapped to the "sld_counters" table. Time here is an
            // INTEGER, not the bigint used by the time columns of most other tables.
            modelBuilder.Entity("Maglink.Dbsch.SldCounters",
                b =>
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

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<long?>("Time")
                        .HasColumnType("INTEGER")
                        .HasColumnName("time");

                    b.Property<long?>("Type")
                        .HasColumnType("INTEGER")
                        .HasColumnName("type");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<long?>("Value")
                        .HasColumnType("INTEGER")
                        .HasColumnName("value");

                    b.HasKey("Id");

                    b.ToTable("sld_counters");
                });

            // The SldLeakagesDetails entity is mapped to the "sld_leakages_details" table.
            // LeakagesId is a plain column with no relationship declared, so it is not checked
            // against leakages.
            modelBuilder.Entity("Maglink.Dbsch.SldLeakagesDetails",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<double?>("AvrHeight")
                        .HasColumnType("REAL")
                        .HasColumnName("avr_height");

                    b.Property<double?>("AvrHt")
                        .HasColumnType("REAL")
                        .HasColumnName("avr_ht");

                    b.Property<double?>("AvrMn")
                        .HasColumnType("REAL")
                        .HasColumnName("avr_mn");

                    b.Property<double?>("AvrTemp")
                        .HasColumnType("REAL")
                        .HasColumnName("avr_temp");

                    b.Property<double?>("AvrTempSeg")
                        .HasColumnType("REAL")
                        .HasColumnName("avr_temp_seg");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<double?>("DailyThroughput")
                        .HasColumnType("REAL")
                        .HasColumnName("daily_throughput");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double?>("DeliveryRatio")
                        .HasColumnType("REAL")
                        .HasColumnName("delivery_ratio");

                    b.Property<double?>("Evaporation")
                        .HasColumnType("REAL")
                        .HasColumnName("evaporation");

                    b.Property<long?>("InvalidSegments")
                        .HasColumnType("INTEGER")
                        .HasColumnName("invalid_segments");

                    b.Property<long?>("LeakagesId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("leakages_id");

                    b.Property<double?>("MaxHeight")
                        .HasColumnType("REAL")
                        .HasColumnName("max_height");

                    b.Property<double?>("MaxHt")
                        .HasColumnType("REAL")
                        .HasColumnName("max_ht");

                    // MaxLength and MinLength are integers while the other min, max and avr
                    // figures here are REAL.
                    b.Property<long?>("MaxLength")
                        .HasColumnType("INTEGER")
                        .HasColumnName("max_length");

                    b.Property<double?>("MaxMn")
                        .HasColumnType("REAL")
                        .HasColumnName("max_mn");

                    b.Property<double?>("MaxTemp")
                        .HasColumnType("REAL")
                        .HasColumnName("max_temp");

                    b.Property<double?>("MaxTempSeg")
                        .HasColumnType("REAL")
                        .HasColumnName("max_temp_seg");

                    b.Property<double?>("MinHeight")
                        .HasColumnType("REAL")
                        .HasColumnName("min_height");

                    b.Property<double?>("MinHt")
                        .HasColumnType("REAL")
                        .HasColumnName("min_ht");

                    b.Property<long?>("MinLength")
                        .HasColumnType("INTEGER")
                        .HasColumnName("min_length");

                    b.Property<double?>("MinMn")
                        .HasColumnType("REAL")
                        .HasColumnName("min_mn");

                    b.Property<double?>("MinTemp")
                        .HasColumnType("REAL")
                        .HasColumnName("min_temp");

                    b.Property<double?>("MinTempSeg")
                        .HasColumnType("REAL")
                        .HasColumnName("min_temp_seg");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<long?>("TotalTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("total_time");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<long?>("ValidSegments")
                        .HasColumnType("INTEGER")
                        .HasColumnName("valid_segments");

                    b.Property<double?>("VarHt")
                        .HasColumnType("REAL")
                        .HasColumnName("var_ht");

                    b.Property<double?>("VarMn")
                        .HasColumnType("REAL")
                        .HasColumnName("var_mn");

                    b.Property<double?>("VarTemp")
                        .HasColumnType("REAL")
                        .HasColumnName("var_temp");

                    b.Property<double?>("VarTempSeg")
                        .HasColumnType("REAL")
                        .HasColumnName("var_temp_seg");

                    b.HasKey("Id");

                    b.ToTable("sld_leakages_details");
                });

            // Spoolers holds outgoing messages. Body is TEXT, so its length is not declared,
            // unlike the varchar(255) fields beside it.
            modelBuilder.Entity("Maglink.Dbsch.Spoolers",
                b =>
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

                    // Method and Valid are non-nullable, so an insert that leaves them unset
                    // stores 0. Valid is declared as a bigint, not a bool.
                    b.Property<long>("Method")
                        .HasColumnType("INTEGER")
                        .HasColumnName("method");

                    b.Property<string>("Subject")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("subject");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<long>("Valid")
                        .HasColumnType("bigint")
                        .HasColumnName("valid");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails",
                b =>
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

                    // The property StraptablesId is stored in "straptable_id", the same column
                    // name tanks uses for its own straptable link.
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

                    // The index is named "idx_straptable_details" and backs the link to
                    // straptables declared at the end of this method.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            modelBuilder.Entity("Maglink.Dbsch.Straptables",
                b =>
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

                    // UploadedOn is an INTEGER, while the other *_on columns are declared as
                    // bigint. Both store the same way in SQLite.
                    b.Property<long?>("UploadedOn")
                        .HasColumnType("INTEGER")
                        .HasColumnName("uploaded_on");

                    b.Property<long?>("VolumeUnit")
                        .HasColumnType("INTEGER")
                        .HasColumnName("volume_unit");

                    b.HasKey("Id");

                    b.ToTable("straptables");
                });

            modelBuilder.Entity("Maglink.Dbsch.TankAlarms",
                b =>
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

                    // ProbeStatusSet and ProbeStatusClear are non-nullable. Unset values are
                    // stored as 0.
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

                    b.Property<double?>("SuddenLoss")
                        .HasColumnType("REAL")
                        .HasColumnName("sudden_loss");

                    b.Property<long?>("TankId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_id");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<double?>("Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("temperature");

                    // TemperatureComp is a nullable long stored as INTEGER in this table. The
                    // measurements column of the same name is REAL, so copying a value from there
                    // to here drops its fraction.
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

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_tank_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_tank_alarms_measured_on");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tank_alarms_tank_number");

                    b.ToTable("tank_alarms");
                });

            modelBuilder.Entity("Maglink.Dbsch.TankGroups",
                b =>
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

                    b.ToTable("tank_groups");
                });

            // The Tanks entity is mapped to the "tanks" table. Its link to straptables is declared
            // at the end of this method.
            modelBuilder.Entity("Maglink.Dbsch.Tanks",
                b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // With a database default and ValueGeneratedOnAdd, EF Core omits this column
                    // from an INSERT whenever the property equals the CLR default 0.0. A new tank
                    // saved with 0.0 therefore gets 830.0. Storing 0.0 needs an update after the
                    // insert.
                    b.Property<double>("AefSeparationThreshold")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("REAL")
                        .HasDefaultValue(830.0)
                        .HasColumnName("aef_separation_threshold");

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

                    // The same rule applies with a default of 920.0. A new tank saved with 0.0
                    // stores 920.0.
                    b.Property<double>("AefWaterThreshold")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("REAL")
                        .HasDefaultValue(920.0)
                        .HasColumnName("aef_water_threshold");

                    b.Property<double?>("AlarmH")
                        .HasColumnType("REAL")
                        .HasColumnName("alarm_h");

                    b.Property<double?>("AlarmHHWater")
                        .HasColumnType("REAL")
                        .HasColumnName("alarm_hh_water");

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

                    b.Property<long?>("ApplicationType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("application_type");

                    b.Property<bool>("AutoCalibrationEnabled")
                        .HasColumnType("bool")
                        .HasColumnName("auto_calibration_enabled");

                    b.Property<long?>("AutoLeakTestDuration")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_duration");

                    b.Property<bool>("AutoLeakTestEnabled")
                        .HasColumnType("bool")
                        .HasColumnName("auto_leak_test_enabled");

                    b.Property<long?>("AutoLeakTestRepetition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_repetition");

                    // AutoLeakTestType is non-nullable here, while the column of the same name in
                    // leakages is nullable. A new tank that does not set it stores 0.
                    b.Property<long>("AutoLeakTestType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_type");

                    b.Property<long?>("AutoLeakTestVolumePercent")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_volume_percent");

                    b.Property<long?>("AutoLeakTestWarningPeriod")
                        .HasColumnType("INTEGER")
                        .HasColumnName("auto_leak_test_warning_period");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<double?>("CustomTankLeakRate")
                        .HasColumnType("REAL")
                        .HasColumnName("custom_tank_leak_rate");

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

                    b.Property<double?>("DensityManualTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("density_manual_temperature");

                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<double?>("EvaporationFactor")
                        .HasColumnType("REAL")
                        .HasColumnName("evaporation_factor");

                    b.Property<long?>("HighCalibrationSegment")
                        .HasColumnType("INTEGER")
                        .HasColumnName("high_calibration_segment");

                    b.Property<bool>("HighThroughputMode")
                        .HasColumnType("bool")
                        .HasColumnName("high_throughput_mode");

                    b.Property<bool>("LargeTankMode")
                        .HasColumnType("bool")
                        .HasColumnName("large_tank_mode");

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

                    // ManifoldOffset is non-nullable, unlike OffsetProduct and OffsetWater, so an
                    // unset value is stored as 0.0.
                    b.Property<double>("ManifoldOffset")
                        .HasColumnType("REAL")
                        .HasColumnName("manifold_offset");

                    b.Property<long?>("ManifoldType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("manifold_type");

                    b.Property<long?>("MaxCalibrationCycles")
                        .HasColumnType("INTEGER")
                        .HasColumnName("max_calibration_cycles");

                    b.Property<double?>("MaxLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("max_level");

                    b.Property<double?>("MaxVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("max_volume");

                    // The same default rule applies with 20.0. A new tank saved with a tolerance
                    // of 0.0 ends up with 20.0.
                    b.Property<double>("MeasuredDensityTolerance")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("REAL")
                        .HasDefaultValue(20.0)
                        .HasColumnName("measured_density_tolerance");

                    b.Property<long?>("NumberOfCalibrationSegments")
                        .HasColumnType("INTEGER")
                        .HasColumnName("number_of_calibration_segments");

                    b.Property<double?>("OffsetProduct")
                        .HasColumnType("REAL")
                        .HasColumnName("offset_product");

                    b.Property<double?>("OffsetWater")
                        .HasColumnType("REAL")
                        .HasColumnName("offset_water");

                    b.Property<double?>("ProbeAefDensmeterCoeffA")
                        .HasColumnType("REAL")
                        .HasColumnName("probe_aef_densmeter_coeff_a");

                    b.Property<double?>("ProbeAefDensmeterCoeffB")
                        .HasColumnType("REAL")
                        .HasColumnName("probe_aef_densmeter_coeff_b");

                    // This flag defaults to false in the database. Because the CLR default is also
                    // false, an omitted value and an explicit false store the same result.
                    b.Property<bool>("ProbeCustomTLT")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bool")
                        .HasDefaultValue(false)
                        .HasColumnName("probe_custom_tlt");

                    // ProbeDensmeter and ProbeWaterIgnore are non-nullable integers, so unset
                    // values are stored as 0.
                    b.Property<long>("ProbeDensmeter")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_densmeter");

                    b.Property<double?>("ProbeDensmeterCoeffA")
                        .HasColumnType("REAL")
                        .HasColumnName("probe_densmeter_coeff_a");

                    b.Property<double?>("ProbeDensmeterCoeffB")
                        .HasColumnType("REAL")
                        .HasColumnName("probe_densmeter_coeff_b");

                    b.Property<string>("ProbeModelLabel")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("probe_model_label");

                    b.Property<string>("ProbeSerialLabel")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("probe_serial_label");

                    b.Property<long?>("ProbeType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_type");

                    b.Property<double?>("ProbeVelocity")
                        .HasColumnType("REAL")
                        .HasColumnName("probe_velocity");

                    b.Property<long?>("ProbeWaterFloat")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_water_float");

                    b.Property<long>("ProbeWaterIgnore")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_water_ignore");

                    b.Property<long?>("ProductFamily")
                        .HasColumnType("INTEGER")
                        .HasColumnName("product_family");

                    b.Property<long?>("RequiredCalibrationCycles")
                        .HasColumnType("INTEGER")
                        .HasColumnName("required_calibration_cycles");

                    b.Property<string>("Serial")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("serial");

                    b.Property<long?>("SldLeakTestRepetition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sld_leak_test_repetition");

                    b.Property<long?>("SldLeakTestWarningPeriod")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sld_leak_test_warning_period");

                    b.Property<long?>("SldRetestLimit")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sld_retest_limit");

                    b.Property<long?>("StableDeliveryTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("stable_delivery_time");

                    b.Property<double?>("StaticLeakageThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("static_leakage_threshold");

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

                    b.Property<double?>("TestVendThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("test_vend_threshold");

                    b.Property<double?>("TheftThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("theft_threshold");

                    b.Property<double?>("ThermalExpansionCoeff")
                        .HasColumnType("REAL")
                        .HasColumnName("thermal_expansion_coeff");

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

                    // UseCalibratedStraptable is a nullable bool, so readers must treat NULL
                    // separately from false.
                    b.Property<bool?>("UseCalibratedStraptable")
                        .HasColumnType("bool")
                        .HasColumnName("use_calibrated_straptable");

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

                    // No name is given, so EF Core names this index by convention. It backs the
                    // straptable_id link declared below.
                    b.HasIndex("StraptableId");

                    // TankNumber is indexed but not unique, so two tank rows may share a number.
                    // Tables that store tank_number rely on it without any foreign key.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tanks_tank_number");

                    b.ToTable("tanks");
                });

            modelBuilder.Entity("Maglink.Dbsch.ThermistorMeasurements",
                b =>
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

                    // MeasurementsId is a plain column with no relationship declared, so a row may
                    // refer to a measurement that no longer exists.
                    b.Property<long?>("MeasurementsId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("measurements_id");

                    b.Property<double?>("Th1Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("th1_temperature");

                    b.Property<double?>("Th2Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("th2_temperature");

                    b.Property<double?>("Th3Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("th3_temperature");

                    b.Property<double?>("Th4Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("th4_temperature");

                    b.Property<double?>("Th5Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("th5_temperature");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.ToTable("thermistor_measurements");
                });

            // The Users entity is mapped to the "users" table. IsAdmin and IsSuperAdmin are
            // non-nullable, so a new user stores false for both unless they are set.
            modelBuilder.Entity("Maglink.Dbsch.Users",
                b =>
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

            // Relationships are declared in a second block for entities already configured above.
            // EF Core merges this block into the same entity.
            modelBuilder.Entity("Maglink.Dbsch.LldShutdowns",
                b =>
                {
                    // There is no navigation back from a shutdown, only the LldShutdowns
                    // collection on Llds. The foreign key is a nullable long, which makes the
                    // relationship optional. A shutdown can exist without a detector, and by EF
                    // Core's default for optional links, deleting a tracked detector sets lld_id
                    // to NULL rather than deleting its shutdowns.
                    b.HasOne("Maglink.Dbsch.Llds", null)
                        .WithMany("LldShutdowns")
                        .HasForeignKey("LldsId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Relays",
                b =>
                {
                    // Each of the three links is optional. A relay may belong to a detector, a
                    // sensor, a tank, any combination of them, or none.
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

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails",
                b =>
                {
                    // The details are reached through the Details collection on Straptables. The
                    // link is optional, so a detail row with a NULL straptable_id is allowed.
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Tanks",
                b =>
                {
                    // Here the navigation goes from the tank, Tanks.Straptable, and nothing leads
                    // back from straptables. Many tanks may share one straptable.
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
