using Valdelio.Dbsch;
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Valdelio.Migrations
{
    public partial class AddUserRoles : Migration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation("ProductVersion", "3.1.4");

            modelBuilder.Entity("Valdelio.Dbsch.Calibrations", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CalculatedOn
                b.Property<long?>("CalculatedOn")
                    .HasColumnType("bigint")
                    .HasColumnName("calculated_on");

                // CalibrationStatus
                b.Property<long?>("CalibrationStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("calibration_status");

                // CompletedPercent
                b.Property<double?>("CompletedPercent")
                    .HasColumnType("REAL")
                    .HasColumnName("completed_percent");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // FinalTime
                b.Property<long?>("FinalTime")
                    .HasColumnType("bigint")
                    .HasColumnName("final_time");

                // InitialTime
                b.Property<long?>("InitialTime")
                    .HasColumnType("bigint")
                    .HasColumnName("initial_time");

                // NumberOfCompletedSegments
                b.Property<long?>("NumberOfCompletedSegments")
                    .HasColumnType("INTEGER")
                    .HasColumnName("number_of_completed_segments");

                // StraptableId
                b.Property<long?>("StraptableId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("straptable_id");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_calibrations_tank_number");

                b.ToTable("calibrations");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Contacts", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Email
                b.Property<string>("Email")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("email");

                // Name
                b.Property<string>("Name")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("name");

                // Phone
                b.Property<string>("Phone")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("phone");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.ToTable("contacts");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Countries", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CountryCode
                b.Property<string>("CountryCode")
                    .HasColumnType("TEXT")
                    .HasColumnName("country_code");

                // CountryDesc
                b.Property<string>("CountryDesc")
                    .HasColumnType("TEXT")
                    .HasColumnName("country_desc");

                b.HasKey("Id");

                b.HasIndex("CountryCode")
                    .IsUnique();

                b.ToTable("countries");
            });

            modelBuilder.Entity("Valdelio.Dbsch.DailyReconciliations", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // Bookstock
                b.Property<double?>("Bookstock")
                    .HasColumnType("REAL")
                    .HasColumnName("bookstock");

                // CloseTime
                b.Property<long?>("CloseTime")
                    .HasColumnType("bigint")
                    .HasColumnName("close_time");

                // ClosingProductDensity
                b.Property<double?>("ClosingProductDensity")
                    .HasColumnType("REAL")
                    .HasColumnName("closing_product_density");

                // ClosingProductStock
                b.Property<double?>("ClosingProductStock")
                    .HasColumnType("REAL")
                    .HasColumnName("closing_product_stock");

                // ClosingProductTemperature
                b.Property<double?>("ClosingProductTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("closing_product_temperature");

                // ClosingWaterStock
                b.Property<double?>("ClosingWaterStock")
                    .HasColumnType("REAL")
                    .HasColumnName("closing_water_stock");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Deliveries
                b.Property<double?>("Deliveries")
                    .HasColumnType("REAL")
                    .HasColumnName("deliveries");

                // Evaporation
                b.Property<double?>("Evaporation")
                    .HasColumnType("REAL")
                    .HasColumnName("evaporation");

                // EventFlag
                b.Property<long?>("EventFlag")
                    .HasColumnType("INTEGER")
                    .HasColumnName("event_flag");

                // OpenTime
                b.Property<long?>("OpenTime")
                    .HasColumnType("bigint")
                    .HasColumnName("open_time");

                // OpeningProductDensity
                b.Property<double?>("OpeningProductDensity")
                    .HasColumnType("REAL")
                    .HasColumnName("opening_product_density");

                // OpeningProductStock
                b.Property<double?>("OpeningProductStock")
                    .HasColumnType("REAL")
                    .HasColumnName("opening_product_stock");

                // OpeningProductTemperature
                b.Property<double?>("OpeningProductTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("opening_product_temperature");

                // OpeningWaterStock
                b.Property<double?>("OpeningWaterStock")
                    .HasColumnType("REAL")
                    .HasColumnName("opening_water_stock");

                // Sale
                b.Property<double?>("Sale")
                    .HasColumnType("REAL")
                    .HasColumnName("sale");

                // SaleCompensated
                b.Property<double?>("SaleCompensated")
                    .HasColumnType("REAL")
                    .HasColumnName("sale_compensated");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // Temperature
                b.Property<double?>("Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("temperature");

                // TestVend
                b.Property<double?>("TestVend")
                    .HasColumnType("REAL")
                    .HasColumnName("test_vend");

                // Theft
                b.Property<double?>("Theft")
                    .HasColumnType("REAL")
                    .HasColumnName("theft");

                // Unaccounted
                b.Property<double?>("Unaccounted")
                    .HasColumnType("REAL")
                    .HasColumnName("unaccounted");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // Water
                b.Property<double?>("Water")
                    .HasColumnType("REAL")
                    .HasColumnName("water");

                b.HasKey("Id");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_daily_reconciliations_tank_number");

                b.ToTable("daily_reconciliations");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Deliveries", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // Aborted
                b.Property<bool>("Aborted")
                    .HasColumnType("bool")
                    .HasColumnName("aborted");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // DeliveryDensity
                b.Property<double>("DeliveryDensity")
                    .HasColumnType("REAL")
                    .HasColumnName("final_delivered_density");

                // DeliveryNetVolume
                b.Property<double>("DeliveryNetVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_delivered_volume_comp");

                // DeliveryTemperature
                b.Property<double>("DeliveryTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("final_delivered_temperature");

                // DeliveryWeight
                b.Property<double>("DeliveryWeight")
                    .HasColumnType("REAL")
                    .HasColumnName("final_delivered_weight");

                // EltanoOn
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                // FinalDeliveredVolume
                b.Property<double?>("FinalDeliveredVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_delivered_volume");

                // FinalProductLevel
                b.Property<double?>("FinalProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_level");

                // FinalProductVolume
                b.Property<double?>("FinalProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume");

                // FinalProductVolumeComp
                b.Property<double?>("FinalProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume_comp");

                // FinalTankStatus
                b.Property<long?>("FinalTankStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("final_tank_status");

                // FinalTemperature
                b.Property<double?>("FinalTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("final_temperature");

                // FinalTime
                b.Property<long?>("FinalTime")
                    .HasColumnType("bigint")
                    .HasColumnName("final_time");

                // FinalWaterLevel
                b.Property<double?>("FinalWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_level");

                // FinalWaterVolume
                b.Property<double?>("FinalWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_volume");

                // InitialProductLevel
                b.Property<double?>("InitialProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_level");

                // InitialProductVolume
                b.Property<double?>("InitialProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume");

                // InitialProductVolumeComp
                b.Property<double?>("InitialProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume_comp");

                // InitialTankStatus
                b.Property<long?>("InitialTankStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("initial_tank_status");

                // InitialTemperature
                b.Property<double?>("InitialTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_temperature");

                // InitialTime
                b.Property<long?>("InitialTime")
                    .HasColumnType("bigint")
                    .HasColumnName("initial_time");

                // InitialWaterLevel
                b.Property<double?>("InitialWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_level");

                // InitialWaterVolume
                b.Property<double?>("InitialWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_volume");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("EltanoOn")
                    .HasDatabaseName("idx_deliveries_eltano_on");

                b.HasIndex("Id")
                    .HasDatabaseName("idx_deliveries_eltano");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_deliveries_tank_number");

                b.ToTable("deliveries");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Detections", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // Capability
                b.Property<long?>("Capability")
                    .HasColumnType("INTEGER")
                    .HasColumnName("capability");

                // CoeffA
                b.Property<double?>("CoeffA")
                    .HasColumnType("REAL")
                    .HasColumnName("coeff_A");

                // CoeffB
                b.Property<double?>("CoeffB")
                    .HasColumnType("REAL")
                    .HasColumnName("coeff_B");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Description
                b.Property<string>("Description")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("description");

                // Device
                b.Property<long?>("Device")
                    .HasColumnType("INTEGER")
                    .HasColumnName("device");

                // DeviceServer
                b.Property<long>("DeviceServer")
                    .HasColumnType("INTEGER")
                    .HasColumnName("device_server");

                // Model
                b.Property<long?>("Model")
                    .HasColumnType("INTEGER")
                    .HasColumnName("model");

                // ModelName
                b.Property<string>("ModelName")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("model_name");

                // Module
                b.Property<long?>("Module")
                    .HasColumnType("INTEGER")
                    .HasColumnName("module");

                // ModuleAddress
                b.Property<long?>("ModuleAddress")
                    .HasColumnType("INTEGER")
                    .HasColumnName("module_address");

                // NumberOfFloats
                b.Property<long?>("NumberOfFloats")
                    .HasColumnType("INTEGER")
                    .HasColumnName("number_of_floats");

                // Position
                b.Property<long?>("Position")
                    .HasColumnType("INTEGER")
                    .HasColumnName("position");

                // ProbeLength
                b.Property<double?>("ProbeLength")
                    .HasColumnType("REAL")
                    .HasColumnName("probe_length");

                // ProbeType
                b.Property<long?>("ProbeType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_type");

                // Serial
                b.Property<string>("Serial")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("serial");

                // SoftwareVersion
                b.Property<long?>("SoftwareVersion")
                    .HasColumnType("INTEGER")
                    .HasColumnName("software_version");

                // SubPosition
                b.Property<long?>("SubPosition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sub_position");

                // Th1Position
                b.Property<double?>("Th1Position")
                    .HasColumnType("REAL")
                    .HasColumnName("th1_position");

                // Th2Position
                b.Property<double?>("Th2Position")
                    .HasColumnType("REAL")
                    .HasColumnName("th2_position");

                // Th3Position
                b.Property<double?>("Th3Position")
                    .HasColumnType("REAL")
                    .HasColumnName("th3_position");

                // Th4Position
                b.Property<double?>("Th4Position")
                    .HasColumnType("REAL")
                    .HasColumnName("th4_position");

                // Th5Position
                b.Property<double?>("Th5Position")
                    .HasColumnType("REAL")
                    .HasColumnName("th5_position");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("Serial")
                    .HasDatabaseName("idx_detections_serial");

                b.ToTable("detections");
            });

            modelBuilder.Entity("Valdelio.Dbsch.FileRecords", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // DbRecordId
                b.Property<long>("DbRecordId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("db_record_id");

                // DbRecordType
                b.Property<long>("DbRecordType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("db_record_type");

                // FileRecordId
                b.Property<long>("FileRecordId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("file_record_id");

                // FileType
                b.Property<long>("FileType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("file_type");

                // Updated
                b.Property<bool>("Updated")
                    .HasColumnType("bool")
                    .HasColumnName("updated");

                b.HasKey("Id");

                b.HasIndex("FileRecordId")
                    .HasDatabaseName("idx_file_records_file_record_id");

                b.ToTable("file_records");
            });

            modelBuilder.Entity("Valdelio.Dbsch.HoseMaps", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // BlendRatio
                b.Property<double?>("BlendRatio")
                    .HasColumnType("REAL")
                    .HasColumnName("blend_ratio");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Enabled
                b.Property<bool?>("Enabled")
                    .HasColumnType("bool")
                    .HasColumnName("enabled");

                // HoseNumber
                b.Property<long?>("HoseNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("hose_number");

                // LimInputAddress
                b.Property<long?>("LimInputAddress")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lim_input_address");

                // LimInputPosition
                b.Property<long?>("LimInputPosition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lim_input_position");

                // Offset1
                b.Property<double?>("Offset1")
                    .HasColumnType("REAL")
                    .HasColumnName("offset_1");

                // Offset2
                b.Property<double?>("Offset2")
                    .HasColumnType("REAL")
                    .HasColumnName("offset_2");

                // PumpNumber
                b.Property<long?>("PumpNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("pump_number");

                // TankNumber1
                b.Property<long?>("TankNumber1")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number_1");

                // TankNumber2
                b.Property<long?>("TankNumber2")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number_2");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.ToTable("hose_maps");
            });

            modelBuilder.Entity("Valdelio.Dbsch.HourlyReconciliations", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // AverageTemperature
                b.Property<double?>("AverageTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("average_temperature");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // DeliveriesVariance
                b.Property<double?>("DeliveriesVariance")
                    .HasColumnType("REAL")
                    .HasColumnName("deliveries_variance");

                // Duration
                b.Property<long?>("Duration")
                    .HasColumnType("INTEGER")
                    .HasColumnName("duration");

                // EvaporationVariance
                b.Property<double?>("EvaporationVariance")
                    .HasColumnType("REAL")
                    .HasColumnName("evaporation_variance");

                // EventFlag
                b.Property<long?>("EventFlag")
                    .HasColumnType("INTEGER")
                    .HasColumnName("event_flag");

                // GrossProductVolume
                b.Property<double?>("GrossProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("gross_product_volume");

                // NetProductVolume
                b.Property<double?>("NetProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("net_product_volume");

                // ProductDensity
                b.Property<double?>("ProductDensity")
                    .HasColumnType("REAL")
                    .HasColumnName("product_density");

                // ProductLevel
                b.Property<double?>("ProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("product_level");

                // Sale
                b.Property<double?>("Sale")
                    .HasColumnType("REAL")
                    .HasColumnName("sale");

                // SaleCompensated
                b.Property<double?>("SaleCompensated")
                    .HasColumnType("REAL")
                    .HasColumnName("sale_compensated");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // TemperatureVariance
                b.Property<double?>("TemperatureVariance")
                    .HasColumnType("REAL")
                    .HasColumnName("temperature_variance");

                // Time
                b.Property<long?>("Time")
                    .HasColumnType("bigint")
                    .HasColumnName("time");

                // UnaccountedVariance
                b.Property<double?>("UnaccountedVariance")
                    .HasColumnType("REAL")
                    .HasColumnName("unaccounted_variance");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // WaterVariance
                b.Property<double?>("WaterVariance")
                    .HasColumnType("REAL")
                    .HasColumnName("water_variance");

                // WaterVolume
                b.Property<double?>("WaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("water_volume");

                b.HasKey("Id");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_hourly_reconciliations_tank_number");

                b.ToTable("hourly_reconciliations");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Leakages", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // Aborted
                b.Property<bool?>("Aborted")
                    .HasColumnType("bool")
                    .HasColumnName("aborted");

                // AutoLeakTestType
                b.Property<long?>("AutoLeakTestType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_type");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // FinalLeakedVolume
                b.Property<double?>("FinalLeakedVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_leaked_volume");

                // FinalProductLevel
                b.Property<double?>("FinalProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_level");

                // FinalProductVolume
                b.Property<double?>("FinalProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume");

                // FinalProductVolumeComp
                b.Property<double?>("FinalProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume_comp");

                // FinalTankStatus
                b.Property<long?>("FinalTankStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("final_tank_status");

                // FinalTemperature
                b.Property<double?>("FinalTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("final_temperature");

                // FinalTime
                b.Property<long?>("FinalTime")
                    .HasColumnType("bigint")
                    .HasColumnName("final_time");

                // FinalWaterLevel
                b.Property<double?>("FinalWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_level");

                // FinalWaterVolume
                b.Property<double?>("FinalWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_volume");

                // HourlyLeakage
                b.Property<double?>("HourlyLeakage")
                    .HasColumnType("REAL")
                    .HasColumnName("hourly_leakage");

                // InitialProductLevel
                b.Property<double?>("InitialProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_level");

                // InitialProductVolume
                b.Property<double?>("InitialProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume");

                // InitialProductVolumeComp
                b.Property<double?>("InitialProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume_comp");

                // InitialTankStatus
                b.Property<long?>("InitialTankStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("initial_tank_status");

                // InitialTemperature
                b.Property<double?>("InitialTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_temperature");

                // InitialTime
                b.Property<long?>("InitialTime")
                    .HasColumnType("bigint")
                    .HasColumnName("initial_time");

                // InitialWaterLevel
                b.Property<double?>("InitialWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_level");

                // InitialWaterVolume
                b.Property<double?>("InitialWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_volume");

                // LeakThreshold
                b.Property<long?>("LeakThreshold")
                    .HasColumnType("INTEGER")
                    .HasColumnName("leak_threshold");

                // Passed
                b.Property<bool?>("Passed")
                    .HasColumnType("bool")
                    .HasColumnName("passed");

                // Reason
                b.Property<string>("Reason")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("reason");

                // RegressionM
                b.Property<double?>("RegressionM")
                    .HasColumnType("REAL")
                    .HasColumnName("regression_m");

                // RegressionQ
                b.Property<double?>("RegressionQ")
                    .HasColumnType("REAL")
                    .HasColumnName("regression_q");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // Valid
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

            modelBuilder.Entity("Valdelio.Dbsch.LldAlarms", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // AckStatus
                b.Property<long?>("AckStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("ack_status");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // EltanoOn
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                // LeakRate
                b.Property<double?>("LeakRate")
                    .HasColumnType("REAL")
                    .HasColumnName("leak_rate");

                // LeakRateThreshold
                b.Property<double?>("LeakRateThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("threshold");

                // LeakResult
                b.Property<long?>("LeakResult")
                    .HasColumnType("INTEGER")
                    .HasColumnName("leak_result");

                // LldNumber
                b.Property<long>("LldNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lld_number");

                // LldStatus
                b.Property<long>("LldStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lld_status");

                // LldStatusClear
                b.Property<long>("LldStatusClear")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lld_status_clear");

                // LldStatusSet
                b.Property<long>("LldStatusSet")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lld_status_set");

                // MeasuredOn
                b.Property<long?>("MeasuredOn")
                    .HasColumnType("bigint")
                    .HasColumnName("measured_on");

                // ReferencePressure
                b.Property<double?>("ReferencePressure")
                    .HasColumnType("REAL")
                    .HasColumnName("reference_pressure");

                // RunningPressure
                b.Property<double?>("RunningPressure")
                    .HasColumnType("REAL")
                    .HasColumnName("running_pressure");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // UserLeakRateThreshold
                b.Property<double?>("UserLeakRateThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("user_threshold");

                b.HasKey("Id");

                b.HasIndex("EltanoOn")
                    .HasDatabaseName("idx_lld_alarms_eltano_on");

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
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // FinalTime
                b.Property<long?>("FinalTime")
                    .HasColumnType("bigint")
                    .HasColumnName("final_time");

                // InitialTime
                b.Property<long?>("InitialTime")
                    .HasColumnType("bigint")
                    .HasColumnName("initial_time");

                // LeakRate
                b.Property<double?>("LeakRate")
                    .HasColumnType("REAL")
                    .HasColumnName("rate");

                // LeakRateThreshold
                b.Property<double?>("LeakRateThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("threshold");

                // LldNumber
                b.Property<long?>("LldNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lld_number");

                // ReferencePressure
                b.Property<double?>("ReferencePressure")
                    .HasColumnType("REAL")
                    .HasColumnName("reference_pressure");

                // Result
                b.Property<long?>("Result")
                    .HasColumnType("INTEGER")
                    .HasColumnName("result");

                // RunningPressure
                b.Property<double?>("RunningPressure")
                    .HasColumnType("REAL")
                    .HasColumnName("running_pressure");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // UserLeakRateThreshold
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

            modelBuilder.Entity("Valdelio.Dbsch.LldShutdowns", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // ActionDelay
                b.Property<long?>("ActionDelay")
                    .HasColumnType("INTEGER")
                    .HasColumnName("action_delay");

                // ActionType
                b.Property<long?>("ActionType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("action_type");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // DeviceNumber
                b.Property<long?>("DeviceNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("device_number");

                // DeviceType
                b.Property<long?>("DeviceType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("device_type");

                // LldId
                b.Property<long?>("LldsId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lld_id");

                // TriggerStatus
                b.Property<long?>("TriggerStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("trigger_status");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("LldsId");

                b.ToTable("lld_shutdowns");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Llds", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // AutoLeakTestEnabled
                b.Property<bool>("AutoLeakTestEnabled")
                    .HasColumnType("bool")
                    .HasColumnName("auto_leak_test_enabled");

                // AutoLeakTestRepetition
                b.Property<long?>("AutoLeakTestRepetition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_repetition");

                // AutoLeakTestWarning01
                b.Property<long?>("AutoLeakTestWarning01")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_warning_01");

                // AutoLeakTestWarning02
                b.Property<long?>("AutoLeakTestWarning02")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_warning_02");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Enabled
                b.Property<bool>("Enabled")
                    .HasColumnType("bool")
                    .HasColumnName("enabled");

                // IoSensorAddress
                b.Property<long?>("IoSensorAddress")
                    .HasColumnType("INTEGER")
                    .HasColumnName("io_sensor_address");

                // IoSensorPosition
                b.Property<long?>("IoSensorPosition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("io_sensor_position");

                // LimStpAddress
                b.Property<long?>("LimStpAddress")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lim_stp_address");

                // LimStpPosition
                b.Property<long?>("LimStpPosition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lim_stp_position");

                // LineBeta
                b.Property<double?>("LineBeta")
                    .HasColumnType("REAL")
                    .HasColumnName("line_beta");

                // LineCalibratedBeta
                b.Property<double?>("LineCalibratedBeta")
                    .HasColumnType("REAL")
                    .HasColumnName("line_calibrated_beta");

                // LineLength
                b.Property<double?>("LineLength")
                    .HasColumnType("REAL")
                    .HasColumnName("line_length");

                // LineSegmentVolume
                b.Property<double?>("LineSegmentVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("line_segment_volume");

                // LldDescription
                b.Property<string>("LldDescription")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("lld_description");

                // LldNumber
                b.Property<long?>("LldNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lld_number");

                // MinimumDispensingPressure
                b.Property<double?>("MinimumDispensingPressure")
                    .HasColumnType("REAL")
                    .HasColumnName("minimum_dispensing_pressure");

                // MinimumTestPressure
                b.Property<double?>("MinimumTestPressure")
                    .HasColumnType("REAL")
                    .HasColumnName("minimum_test_pressure");

                // RetestLimit
                b.Property<long?>("RetestLimit")
                    .HasColumnType("INTEGER")
                    .HasColumnName("retest_limit");

                // SensorSpan
                b.Property<double?>("SensorSpan")
                    .HasColumnType("REAL")
                    .HasColumnName("sensor_span");

                // ShutdownEnableMask
                b.Property<long?>("ShutdownEnableMask")
                    .HasColumnType("INTEGER")
                    .HasColumnName("shutdown_enable_mask");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("LldNumber")
                    .HasDatabaseName("idx_llds_lld_number");

                b.ToTable("llds");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Measurements", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Density
                b.Property<double?>("Density")
                    .HasColumnType("REAL")
                    .HasColumnName("density");

                // DensityComp
                b.Property<double?>("DensityComp")
                    .HasColumnType("REAL")
                    .HasColumnName("density_comp");

                // DensityLevel
                b.Property<double?>("DensityLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("density_level");

                // EltanoOn
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                // MeasuredOn
                b.Property<long?>("MeasuredOn")
                    .HasColumnType("bigint")
                    .HasColumnName("measured_on");

                // ProbeStatus
                b.Property<long?>("ProbeStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_status");

                // ProductLevel
                b.Property<double?>("ProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("product_level");

                // ProductVolume
                b.Property<double?>("ProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("product_volume");

                // ProductVolumeComp
                b.Property<double?>("ProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("product_volume_comp");

                // TankId
                b.Property<long?>("TankId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_id");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // Temperature
                b.Property<double?>("Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("temperature");

                // TemperatureComp
                b.Property<double?>("TemperatureComp")
                    .HasColumnType("REAL")
                    .HasColumnName("temperature_comp");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // WaterLevel
                b.Property<double?>("WaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("water_level");

                // WaterVolume
                b.Property<double?>("WaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("water_volume");

                b.HasKey("Id");

                b.HasIndex("EltanoOn")
                    .HasDatabaseName("idx_measurements_eltano_on");

                b.HasIndex("MeasuredOn")
                    .HasDatabaseName("idx_measurements_measured_on");

                b.ToTable("measurements");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Notifications", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Email
                b.Property<bool>("Email")
                    .HasColumnType("bool")
                    .HasColumnName("email");

                // Key
                b.Property<long?>("Key")
                    .HasColumnType("INTEGER")
                    .HasColumnName("key");

                // Name
                b.Property<string>("Name")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("name");

                // Print
                b.Property<bool>("Print")
                    .HasColumnType("bool")
                    .HasColumnName("print");

                // Sms
                b.Property<bool>("Sms")
                    .HasColumnType("bool")
                    .HasColumnName("sms");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.ToTable("notifications");
            });

            modelBuilder.Entity("Valdelio.Dbsch.NotificationsContacts", b =>
                {
                   // NotificationId
                b.Property<long>("NotificationId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("notification_id");

                // ContactId
                b.Property<long>("ContactId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("contact_id");

                b.HasKey("NotificationId", "ContactId");

                b.ToTable("notifications_contacts");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Options", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Description
                b.Property<string>("Description")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("description");

                // Group
                b.Property<string>("Group")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("group");

                // Json
                b.Property<string>("Json")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("json");

                // OnSensor
                b.Property<bool>("OnSensor")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bool")
                    .HasColumnName("on_sensor")
                    .HasDefaultValue(false);

                // OnTank
                b.Property<bool>("OnTank")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bool")
                    .HasColumnName("on_tank")
                    .HasDefaultValue(false);

                // Order
                b.Property<long?>("Order")
                    .HasColumnType("INTEGER")
                    .HasColumnName("order");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // ValueDateTime
                b.Property<long?>("ValueDateTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("value_date_time");

                // ValueInt
                b.Property<long?>("ValueInt")
                    .HasColumnType("INTEGER")
                    .HasColumnName("value_int");

                // ValueReal
                b.Property<double?>("ValueReal")
                    .HasColumnType("REAL")
                    .HasColumnName("value_real");

                // ValueText
                b.Property<string>("ValueText")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("value_text");

                b.HasKey("Id");

                b.ToTable("options");
            });

            modelBuilder.Entity("Valdelio.Dbsch.ProductTypes", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // BaseDensity
                b.Property<double?>("BaseDensity")
                    .HasColumnType("REAL")
                    .HasColumnName("base_density");

                // CoeffComp
                b.Property<double?>("CoeffComp")
                    .HasColumnType("REAL")
                    .HasColumnName("coeff_comp");

                // ColorKey
                b.Property<long>("ColorKey")
                    .HasColumnType("INTEGER")
                    .HasColumnName("color_key");

                // Enabled
                b.Property<bool>("Enabled")
                    .HasColumnType("bool")
                    .HasColumnName("enabled");

                // GilbarcoCode
                b.Property<long?>("GilbarcoCode")
                    .HasColumnType("INTEGER")
                    .HasColumnName("gilbarco_code");

                // Key
                b.Property<long?>("Key")
                    .HasColumnType("INTEGER")
                    .HasColumnName("key");

                // Name
                b.Property<string>("Name")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("name");

                // ThermalAlgorithm
                b.Property<long>("ThermalAlgorithm")
                    .HasColumnType("INTEGER")
                    .HasColumnName("thermal_algorithm");

                b.HasKey("Id");

                b.HasIndex("Key")
                    .HasDatabaseName("idx_product_types_key");

                b.ToTable("product_types");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Relays", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // ExternalOM4
                b.Property<bool>("ExternalOM4")
                    .HasColumnType("bool")
                    .HasColumnName("external_OM4");

                // Internal
                b.Property<bool>("Internal")
                    .HasColumnType("bool")
                    .HasColumnName("internal");

                // LldId
                b.Property<long?>("LldsId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("lld_id");

                // RelayNumber
                b.Property<long?>("RelayNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("relay_number");

                // SensorsId
                b.Property<long?>("SensorsId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sensors_id");

                // TanksId
                b.Property<long?>("TanksId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_id");

                // TriggerStatus
                b.Property<long?>("TriggerStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("trigger_status");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("LldsId");

                b.HasIndex("SensorsId");

                b.HasIndex("TanksId");

                b.ToTable("relays");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Sales", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // Complete
                b.Property<bool>("Complete")
                    .HasColumnType("bool")
                    .HasColumnName("complete");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // CumulativeVolume
                b.Property<double?>("CumulativeVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("cumulative_volume");

                // DelayB
                b.Property<long?>("DelayB")
                    .HasColumnType("INTEGER")
                    .HasColumnName("delay_b");

                // DelayC
                b.Property<long?>("DelayC")
                    .HasColumnType("INTEGER")
                    .HasColumnName("delay_c");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // ErrorsFlagsB
                b.Property<long?>("ErrorsFlagsB")
                    .HasColumnType("INTEGER")
                    .HasColumnName("errors_flags_b");

                // ErrorsFlagsC
                b.Property<long?>("ErrorsFlagsC")
                    .HasColumnType("INTEGER")
                    .HasColumnName("errors_flags_c");

                // EventId
                b.Property<long?>("EventId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("event_id");

                // EltanoOn
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                // FuelingPosition
                b.Property<long?>("FuelingPosition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("fueling_position");

                // MeterId
                b.Property<long?>("MeterId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("meter_id");

                // TimeB
                b.Property<long?>("TimeB")
                    .HasColumnType("bigint")
                    .HasColumnName("time_b");

                // TimeC
                b.Property<long?>("TimeC")
                    .HasColumnType("bigint")
                    .HasColumnName("time_c");

                // TransactionVolume
                b.Property<double?>("TransactionVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("transaction_volume");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("EltanoOn")
                    .HasDatabaseName("idx_sales_eltano_on");

                b.HasIndex("FuelingPosition")
                    .HasDatabaseName("idx_sales_open");

                b.HasIndex("Id")
                    .HasDatabaseName("idx_sales_eltano");

                b.ToTable("sales");
            });

            modelBuilder.Entity("Valdelio.Dbsch.ScheduledTests", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // DeviceType
                b.Property<long>("DeviceType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("DeviceType");

                // Number
                b.Property<long>("Number")
                    .HasColumnType("INTEGER")
                    .HasColumnName("Number");

                // Param1
                b.Property<double?>("Param1")
                    .HasColumnType("REAL")
                    .HasColumnName("Param1");

                // Param2
                b.Property<double?>("Param2")
                    .HasColumnType("REAL")
                    .HasColumnName("Param2");

                // Param3
                b.Property<double?>("Param3")
                    .HasColumnType("REAL")
                    .HasColumnName("Param3");

                // Param4
                b.Property<double?>("Param4")
                    .HasColumnType("REAL")
                    .HasColumnName("Param4");

                // Time
                b.Property<long>("Time")
                    .HasColumnType("INTEGER")
                    .HasColumnName("Time");

                // Type
                b.Property<long>("Type")
                    .HasColumnType("INTEGER")
                    .HasColumnName("Type");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.ToTable("scheduled_tests");
            });

            modelBuilder.Entity("Valdelio.Dbsch.SensorAlarms", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // AckStatus
                b.Property<long?>("AckStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("ack_status");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // EltanoOn
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                // MeasuredOn
                b.Property<long?>("MeasuredOn")
                    .HasColumnType("bigint")
                    .HasColumnName("measured_on");

                // ProductLevel
                b.Property<double?>("ProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("product_level");

                // SensorNumber
                b.Property<long?>("SensorNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sensor_number");

                // SensorStatus
                b.Property<long?>("SensorStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sensor_status");

                // SensorStatusClear
                b.Property<long>("SensorStatusClear")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sensor_status_clear");

                // SensorStatusSet
                b.Property<long>("SensorStatusSet")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sensor_status_set");

                // SensorValue
                b.Property<double?>("SensorValue")
                    .HasColumnType("REAL")
                    .HasColumnName("sensor_value");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // WaterLevel
                b.Property<double?>("WaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("water_level");

                b.HasKey("Id");

                b.HasIndex("EltanoOn")
                    .HasDatabaseName("idx_sensor_alarms_eltano_on");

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
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // ChannelANormallyClosed
                b.Property<bool>("ChannelANormallyClosed")
                    .HasColumnType("bool")
                    .HasColumnName("channel_a_normally_closed");

                // ChannelAPosition
                b.Property<long?>("ChannelAPosition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("channel_a_position");

                // ChannelARelayInternal
                b.Property<bool>("ChannelARelayInternal")
                    .HasColumnType("bool")
                    .HasColumnName("channel_a_relay_internal");

                // ChannelARelayNumber
                b.Property<long?>("ChannelARelayNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("channel_a_relay_number");

                // ChannelAThreshold
                b.Property<double?>("ChannelAThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("channel_a_threshold");

                // ChannelBNormallyClosed
                b.Property<bool>("ChannelBNormallyClosed")
                    .HasColumnType("bool")
                    .HasColumnName("channel_b_normally_closed");

                // ChannelBPosition
                b.Property<long?>("ChannelBPosition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("channel_b_position");

                // ChannelBRelayInternal
                b.Property<bool>("ChannelBRelayInternal")
                    .HasColumnType("bool")
                    .HasColumnName("channel_b_relay_internal");

                // ChannelBRelayNumber
                b.Property<long?>("ChannelBRelayNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("channel_b_relay_number");

                // ChannelBThreshold
                b.Property<double?>("ChannelBThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("channel_b_threshold");

                // Compliance
                b.Property<bool>("Compliance")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bool")
                    .HasColumnName("compliance")
                    .HasDefaultValue(false);

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Enabled
                b.Property<bool>("Enabled")
                    .HasColumnType("bool")
                    .HasColumnName("enabled");

                // Internal
                b.Property<bool>("Internal")
                    .HasColumnType("bool")
                    .HasColumnName("internal");

                // LocationNumber
                b.Property<long?>("LocationNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("location_number");

                // LocationType
                b.Property<long?>("LocationType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("location_type");

                // ModelDescription
                b.Property<string>("ModelDescription")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("model_description");

                // SensorDescription
                b.Property<string>("SensorDescription")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("sensor_description");

                // SensorNumber
                b.Property<long?>("SensorNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sensor_number");

                // SensorType
                b.Property<long?>("SensorType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sensor_type");

                // Serial
                b.Property<string>("Serial")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("serial");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.HasIndex("SensorNumber")
                    .HasDatabaseName("idx_sensors_sensor_number");

                b.ToTable("sensors");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Settings", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Description
                b.Property<string>("Description")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("description");

                // Group
                b.Property<string>("Group")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("group");

                // Key
                b.Property<string>("Key")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("key");

                // Sequence
                b.Property<long?>("Sequence")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sequence");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // ValueDateTime
                b.Property<DateTime?>("ValueDateTime")
                    .HasColumnType("datetime")
                    .HasColumnName("value_date_time");

                // ValueInt
                b.Property<long?>("ValueInt")
                    .HasColumnType("INTEGER")
                    .HasColumnName("value_int");

                // ValueReal
                b.Property<double?>("ValueReal")
                    .HasColumnType("REAL")
                    .HasColumnName("value_real");

                // ValueText
                b.Property<string>("ValueText")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("value_text");

                b.HasKey("Id");

                b.ToTable("settings");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Shifts", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // EltanoOn
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                // FinalDeliveryVolume
                b.Property<double?>("FinalDeliveryVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_delivered_volume");

                // FinalDeliveryVolumeComp
                b.Property<double?>("FinalDeliveryVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("final_delivered_volume_comp");

                // FinalProductLevel
                b.Property<double?>("FinalProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_level");

                // FinalProductVolume
                b.Property<double?>("FinalProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume");

                // FinalProductVolumeComp
                b.Property<double?>("FinalProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_volume_comp");

                // FinalProductWeight
                b.Property<double?>("FinalProductWeight")
                    .HasColumnType("REAL")
                    .HasColumnName("final_product_weight");

                // FinalTemperature
                b.Property<double?>("FinalTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("final_temperature");

                // FinalTime
                b.Property<long?>("FinalTime")
                    .HasColumnType("bigint")
                    .HasColumnName("final_time");

                // FinalUllage
                b.Property<double?>("FinalUllage")
                    .HasColumnType("REAL")
                    .HasColumnName("final_ullage");

                // FinalWaterLevel
                b.Property<double?>("FinalWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_level");

                // FinalWaterVolume
                b.Property<double?>("FinalWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("final_water_volume");

                // InitialProductLevel
                b.Property<double?>("InitialProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_level");

                // InitialProductVolume
                b.Property<double?>("InitialProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume");

                // InitialProductVolumeComp
                b.Property<double?>("InitialProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_volume_comp");

                // InitialProductWeight
                b.Property<double?>("InitialProductWeight")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_product_weight");

                // InitialTemperature
                b.Property<double?>("InitialTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_temperature");

                // InitialTime
                b.Property<long?>("InitialTime")
                    .HasColumnType("bigint")
                    .HasColumnName("initial_time");

                // InitialUllage
                b.Property<double?>("InitialUllage")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_ullage");

                // InitialWaterLevel
                b.Property<double?>("InitialWaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_level");

                // InitialWaterVolume
                b.Property<double?>("InitialWaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("initial_water_volume");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // UpdatedAt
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

            modelBuilder.Entity("Valdelio.Dbsch.SldCounters", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // Time
                b.Property<long?>("Time")
                    .HasColumnType("INTEGER")
                    .HasColumnName("time");

                // Type
                b.Property<long?>("Type")
                    .HasColumnType("INTEGER")
                    .HasColumnName("type");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // Value
                b.Property<long?>("Value")
                    .HasColumnType("INTEGER")
                    .HasColumnName("value");

                b.HasKey("Id");

                b.ToTable("sld_counters");
            });

            modelBuilder.Entity("Valdelio.Dbsch.SldLeakagesDetails", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // AvrHeight
                b.Property<double?>("AvrHeight")
                    .HasColumnType("REAL")
                    .HasColumnName("avr_height");

                // AvrHt
                b.Property<double?>("AvrHt")
                    .HasColumnType("REAL")
                    .HasColumnName("avr_ht");

                // AvrMn
                b.Property<double?>("AvrMn")
                    .HasColumnType("REAL")
                    .HasColumnName("avr_mn");

                // AvrTemp
                b.Property<double?>("AvrTemp")
                    .HasColumnType("REAL")
                    .HasColumnName("avr_temp");

                // AvrTempSeg
                b.Property<double?>("AvrTempSeg")
                    .HasColumnType("REAL")
                    .HasColumnName("avr_temp_seg");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DailyThroughput
                b.Property<double?>("DailyThroughput")
                    .HasColumnType("REAL")
                    .HasColumnName("daily_throughput");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // DeliveryRatio
                b.Property<double?>("DeliveryRatio")
                    .HasColumnType("REAL")
                    .HasColumnName("delivery_ratio");

                // Evaporation
                b.Property<double?>("Evaporation")
                    .HasColumnType("REAL")
                    .HasColumnName("evaporation");

                // InvalidSegments
                b.Property<long?>("InvalidSegments")
                    .HasColumnType("INTEGER")
                    .HasColumnName("invalid_segments");

                // LeakagesId
                b.Property<long?>("LeakagesId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("leakages_id");

                // MaxHeight
                b.Property<double?>("MaxHeight")
                    .HasColumnType("REAL")
                    .HasColumnName("max_height");

                // MaxHt
                b.Property<double?>("MaxHt")
                    .HasColumnType("REAL")
                    .HasColumnName("max_ht");

                // MaxLength
                b.Property<long?>("MaxLength")
                    .HasColumnType("INTEGER")
                    .HasColumnName("max_length");

                // MaxMn
                b.Property<double?>("MaxMn")
                    .HasColumnType("REAL")
                    .HasColumnName("max_mn");

                // MaxTemp
                b.Property<double?>("MaxTemp")
                    .HasColumnType("REAL")
                    .HasColumnName("max_temp");

                // MaxTempSeg
                b.Property<double?>("MaxTempSeg")
                    .HasColumnType("REAL")
                    .HasColumnName("max_temp_seg");

                // MinHeight
                b.Property<double?>("MinHeight")
                    .HasColumnType("REAL")
                    .HasColumnName("min_height");

                // MinHt
                b.Property<double?>("MinHt")
                    .HasColumnType("REAL")
                    .HasColumnName("min_ht");

                // MinLength
                b.Property<long?>("MinLength")
                    .HasColumnType("INTEGER")
                    .HasColumnName("min_length");

                // MinMn
                b.Property<double?>("MinMn")
                    .HasColumnType("REAL")
                    .HasColumnName("min_mn");

                // MinTemp
                b.Property<double?>("MinTemp")
                    .HasColumnType("REAL")
                    .HasColumnName("min_temp");

                // MinTempSeg
                b.Property<double?>("MinTempSeg")
                    .HasColumnType("REAL")
                    .HasColumnName("min_temp_seg");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // TotalTime
                b.Property<long?>("TotalTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("total_time");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // ValidSegments
                b.Property<long?>("ValidSegments")
                    .HasColumnType("INTEGER")
                    .HasColumnName("valid_segments");

                // VarTemp
                b.Property<double?>("VarTemp")
                    .HasColumnType("REAL")
                    .HasColumnName("var_temp");

                // VarHt
                b.Property<double?>("VarHt")
                    .HasColumnType("REAL")
                    .HasColumnName("var_ht");

                // VarMn
                b.Property<double?>("VarMn")
                    .HasColumnType("REAL")
                    .HasColumnName("var_mn");

                // VarTempSeg
                b.Property<double?>("VarTempSeg")
                    .HasColumnType("REAL")
                    .HasColumnName("var_temp_seg");

                b.HasKey("Id");

                b.ToTable("sld_leakages_details");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Spoolers", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // Body
                b.Property<string>("Body")
                    .HasColumnType("TEXT")
                    .HasColumnName("body");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Email
                b.Property<string>("Email")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("email");

                // Method
                b.Property<long>("Method")
                    .HasColumnType("INTEGER")
                    .HasColumnName("method");

                // Subject
                b.Property<string>("Subject")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("subject");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // Valid
                b.Property<long>("Valid")
                    .HasColumnType("bigint")
                    .HasColumnName("valid");

                b.HasKey("Id");

                b.ToTable("spoolers");
            });

            modelBuilder.Entity("Valdelio.Dbsch.StraptableDetails", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // AverageCalibration
                b.Property<long?>("AverageCalibration")
                    .HasColumnType("INTEGER")
                    .HasColumnName("average_calibration");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // DiffImportUnit
                b.Property<double?>("DiffImportUnit")
                    .HasColumnType("REAL")
                    .HasColumnName("diff_import_unit");

                // DiffLt
                b.Property<double?>("DiffLt")
                    .HasColumnType("REAL")
                    .HasColumnName("diff_lt");

                // LevelImportUnit
                b.Property<double?>("LevelImportUnit")
                    .HasColumnType("REAL")
                    .HasColumnName("level_import_unit");

                // LevelMm
                b.Property<double?>("LevelMm")
                    .HasColumnType("REAL")
                    .HasColumnName("level_mm");

                // StraptablesId
                b.Property<long?>("StraptablesId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("straptable_id");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // VolumeImportUnit
                b.Property<double?>("VolumeImportUnit")
                    .HasColumnType("REAL")
                    .HasColumnName("volume_import_unit");

                // VolumeLt
                b.Property<double?>("VolumeLt")
                    .HasColumnType("REAL")
                    .HasColumnName("volume_lt");

                b.HasKey("Id");

                b.HasIndex("StraptablesId")
                    .HasDatabaseName("idx_straptable_details");

                b.ToTable("straptable_details");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Straptables", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DecimalSeparator
                b.Property<long?>("DecimalSeparator")
                    .HasColumnType("INTEGER")
                    .HasColumnName("decimal_separator");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // FieldSeparator
                b.Property<long?>("FieldSeparator")
                    .HasColumnType("INTEGER")
                    .HasColumnName("field_separator");

                // Filename
                b.Property<string>("Filename")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("filename");

                // LevelUnit
                b.Property<long?>("LevelUnit")
                    .HasColumnType("INTEGER")
                    .HasColumnName("level_unit");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // UploadedOn
                b.Property<long?>("UploadedOn")
                    .HasColumnType("INTEGER")
                    .HasColumnName("uploaded_on");

                // VolumeUnit
                b.Property<long?>("VolumeUnit")
                    .HasColumnType("INTEGER")
                    .HasColumnName("volume_unit");

                b.HasKey("Id");

                b.ToTable("straptables");
            });

            modelBuilder.Entity("Valdelio.Dbsch.TankAlarms", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // AckStatus
                b.Property<long?>("AckStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("ack_status");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // Density
                b.Property<double?>("Density")
                    .HasColumnType("REAL")
                    .HasColumnName("density");

                // DensityComp
                b.Property<double?>("DensityComp")
                    .HasColumnType("REAL")
                    .HasColumnName("density_comp");

                // DensityLevel
                b.Property<double?>("DensityLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("density_level");

                // EltanoOn
                b.Property<long?>("EltanoOn")
                    .HasColumnType("bigint")
                    .HasColumnName("eltano_on");

                // MeasuredOn
                b.Property<long?>("MeasuredOn")
                    .HasColumnType("bigint")
                    .HasColumnName("measured_on");

                // ProbeStatus
                b.Property<long?>("ProbeStatus")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_status");

                // ProbeStatusClear
                b.Property<long>("ProbeStatusClear")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_status_clear");

                // ProbeStatusSet
                b.Property<long>("ProbeStatusSet")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_status_set");

                // ProductLevel
                b.Property<double?>("ProductLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("product_level");

                // ProductVolume
                b.Property<double?>("ProductVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("product_volume");

                // ProductVolumeComp
                b.Property<double?>("ProductVolumeComp")
                    .HasColumnType("REAL")
                    .HasColumnName("product_volume_comp");

                // SuddenLoss
                b.Property<double?>("SuddenLoss")
                    .HasColumnType("REAL")
                    .HasColumnName("sudden_loss");

                // TankId
                b.Property<long?>("TankId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_id");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // Temperature
                b.Property<double?>("Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("temperature");

                // TemperatureComp
                b.Property<long?>("TemperatureComp")
                    .HasColumnType("INTEGER")
                    .HasColumnName("temperature_comp");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // WaterLevel
                b.Property<double?>("WaterLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("water_level");

                // WaterVolume
                b.Property<double?>("WaterVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("water_volume");

                b.HasKey("Id");

                b.HasIndex("EltanoOn")
                    .HasDatabaseName("idx_tank_alarms_eltano_on");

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
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // GroupDescription
                b.Property<string>("GroupDescription")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("group_description");

                // GroupNumber
                b.Property<long?>("GroupNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("group_number");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.ToTable("tank_groups");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Tanks", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // AefSeparationThreshold
                b.Property<double>("AefSeparationThreshold")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("REAL")
                    .HasColumnName("aef_separation_threshold")
                    .HasDefaultValue(830.0);

                // AefT1Inner
                b.Property<double?>("AefT1Inner")
                    .HasColumnType("REAL")
                    .HasColumnName("aef_t1_inner");

                // AefT1Outer
                b.Property<double?>("AefT1Outer")
                    .HasColumnType("REAL")
                    .HasColumnName("aef_t1_outer");

                // AefT2Inner
                b.Property<double?>("AefT2Inner")
                    .HasColumnType("REAL")
                    .HasColumnName("aef_t2_inner");

                // AefT2Outer
                b.Property<double?>("AefT2Outer")
                    .HasColumnType("REAL")
                    .HasColumnName("aef_t2_outer");

                // AefWaterThreshold
                b.Property<double>("AefWaterThreshold")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("REAL")
                    .HasColumnName("aef_water_threshold")
                    .HasDefaultValue(920.0);

                // AlarmH
                b.Property<double?>("AlarmH")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_h");

                // AlarmHHWater
                b.Property<double?>("AlarmHHWater")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_hh_water");

                // AlarmHh
                b.Property<double?>("AlarmHh")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_hh");

                // AlarmL
                b.Property<double?>("AlarmL")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_l");

                // AlarmLl
                b.Property<double?>("AlarmLl")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_ll");

                // AlarmWater
                b.Property<double?>("AlarmWater")
                    .HasColumnType("REAL")
                    .HasColumnName("alarm_water");

                // ApplicationType
                b.Property<long?>("ApplicationType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("application_type");

                // AutoCalibrationEnabled
                b.Property<bool>("AutoCalibrationEnabled")
                    .HasColumnType("bool")
                    .HasColumnName("auto_calibration_enabled");

                // AutoLeakTestDuration
                b.Property<long?>("AutoLeakTestDuration")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_duration");

                // AutoLeakTestEnabled
                b.Property<bool>("AutoLeakTestEnabled")
                    .HasColumnType("bool")
                    .HasColumnName("auto_leak_test_enabled");

                // AutoLeakTestRepetition
                b.Property<long?>("AutoLeakTestRepetition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_repetition");

                // AutoLeakTestType
                b.Property<long>("AutoLeakTestType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_type");

                // AutoLeakTestVolumePercent
                b.Property<long?>("AutoLeakTestVolumePercent")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_volume_percent");

                // AutoLeakTestWarningPeriod
                b.Property<long?>("AutoLeakTestWarningPeriod")
                    .HasColumnType("INTEGER")
                    .HasColumnName("auto_leak_test_warning_period");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // CustomTankLeakRate
                b.Property<double?>("CustomTankLeakRate")
                    .HasColumnType("REAL")
                    .HasColumnName("custom_tank_leak_rate");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // DeliveryEnding
                b.Property<double?>("DeliveryEnding")
                    .HasColumnType("REAL")
                    .HasColumnName("delivery_ending");

                // DeliveryStarting
                b.Property<double?>("DeliveryStarting")
                    .HasColumnType("REAL")
                    .HasColumnName("delivery_starting");

                // DeliveryThreshold
                b.Property<double?>("DeliveryThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("delivery_threshold");

                // DensityCompManual
                b.Property<double?>("DensityCompManual")
                    .HasColumnType("REAL")
                    .HasColumnName("density_comp_manual");

                // DensityManual
                b.Property<double?>("DensityManual")
                    .HasColumnType("REAL")
                    .HasColumnName("density_manual");

                // DensityManualTemperature
                b.Property<double?>("DensityManualTemperature")
                    .HasColumnType("REAL")
                    .HasColumnName("density_manual_temperature");

                // Enabled
                b.Property<bool>("Enabled")
                    .HasColumnType("bool")
                    .HasColumnName("enabled");

                // EvaporationFactor
                b.Property<double?>("EvaporationFactor")
                    .HasColumnType("REAL")
                    .HasColumnName("evaporation_factor");

                // HighCalibrationSegment
                b.Property<long?>("HighCalibrationSegment")
                    .HasColumnType("INTEGER")
                    .HasColumnName("high_calibration_segment");

                // HighThroughputMode
                b.Property<bool>("HighThroughputMode")
                    .HasColumnType("bool")
                    .HasColumnName("high_throughput_mode");

                // LargeTankMode
                b.Property<bool>("LargeTankMode")
                    .HasColumnType("bool")
                    .HasColumnName("large_tank_mode");

                // LossesAlarmThreshold
                b.Property<double?>("LossesAlarmThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("losses_alarm_threshold");

                // LossesAverageTime
                b.Property<long?>("LossesAverageTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("losses_average_time");

                // LossesWarningThreshold
                b.Property<double?>("LossesWarningThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("losses_warning_threshold");

                // LowCalibrationSegment
                b.Property<long?>("LowCalibrationSegment")
                    .HasColumnType("INTEGER")
                    .HasColumnName("low_calibration_segment");

                // ManifoldOffset
                b.Property<double>("ManifoldOffset")
                    .HasColumnType("REAL")
                    .HasColumnName("manifold_offset");

                // ManifoldType
                b.Property<long?>("ManifoldType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("manifold_type");

                // MaxCalibrationCycles
                b.Property<long?>("MaxCalibrationCycles")
                    .HasColumnType("INTEGER")
                    .HasColumnName("max_calibration_cycles");

                // MaxLevel
                b.Property<double?>("MaxLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("max_level");

                // MaxVolume
                b.Property<double?>("MaxVolume")
                    .HasColumnType("REAL")
                    .HasColumnName("max_volume");

                // MeasuredDensityTolerance
                b.Property<double>("MeasuredDensityTolerance")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("REAL")
                    .HasColumnName("measured_density_tolerance")
                    .HasDefaultValue(20.0);

                // NumberOfCalibrationSegments
                b.Property<long?>("NumberOfCalibrationSegments")
                    .HasColumnType("INTEGER")
                    .HasColumnName("number_of_calibration_segments");

                // OffsetProduct
                b.Property<double?>("OffsetProduct")
                    .HasColumnType("REAL")
                    .HasColumnName("offset_product");

                // OffsetWater
                b.Property<double?>("OffsetWater")
                    .HasColumnType("REAL")
                    .HasColumnName("offset_water");

                // ProbeAefDensmeterCoeffA
                b.Property<double?>("ProbeAefDensmeterCoeffA")
                    .HasColumnType("REAL")
                    .HasColumnName("probe_aef_densmeter_coeff_a");

                // ProbeAefDensmeterCoeffB
                b.Property<double?>("ProbeAefDensmeterCoeffB")
                    .HasColumnType("REAL")
                    .HasColumnName("probe_aef_densmeter_coeff_b");

                // ProbeCustomTLT
                b.Property<bool>("ProbeCustomTLT")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bool")
                    .HasColumnName("probe_custom_tlt")
                    .HasDefaultValue(false);

                // ProbeDensmeter
                b.Property<long>("ProbeDensmeter")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_densmeter");

                // ProbeDensmeterCoeffA
                b.Property<double?>("ProbeDensmeterCoeffA")
                    .HasColumnType("REAL")
                    .HasColumnName("probe_densmeter_coeff_a");

                // ProbeDensmeterCoeffB
                b.Property<double?>("ProbeDensmeterCoeffB")
                    .HasColumnType("REAL")
                    .HasColumnName("probe_densmeter_coeff_b");

                // ProbeModelLabel
                b.Property<string>("ProbeModelLabel")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("probe_model_label");

                // ProbeSerialLabel
                b.Property<string>("ProbeSerialLabel")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("probe_serial_label");

                // ProbeType
                b.Property<long?>("ProbeType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_type");

                // ProbeVelocity
                b.Property<double?>("ProbeVelocity")
                    .HasColumnType("REAL")
                    .HasColumnName("probe_velocity");

                // ProbeWaterFloat
                b.Property<long?>("ProbeWaterFloat")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_water_float");

                // ProbeWaterIgnore
                b.Property<long>("ProbeWaterIgnore")
                    .HasColumnType("INTEGER")
                    .HasColumnName("probe_water_ignore");

                // ProductFamily
                b.Property<long?>("ProductFamily")
                    .HasColumnType("INTEGER")
                    .HasColumnName("product_family");

                // RequiredCalibrationCycles
                b.Property<long?>("RequiredCalibrationCycles")
                    .HasColumnType("INTEGER")
                    .HasColumnName("required_calibration_cycles");

                // Serial
                b.Property<string>("Serial")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("serial");

                // SldLeakTestRepetition
                b.Property<long?>("SldLeakTestRepetition")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sld_leak_test_repetition");

                // SldLeakTestWarningPeriod
                b.Property<long?>("SldLeakTestWarningPeriod")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sld_leak_test_warning_period");

                // SldRetestLimit
                b.Property<long?>("SldRetestLimit")
                    .HasColumnType("INTEGER")
                    .HasColumnName("sld_retest_limit");

                // StableDeliveryTime
                b.Property<long?>("StableDeliveryTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("stable_delivery_time");

                // StaticLeakageThreshold
                b.Property<double?>("StaticLeakageThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("static_leakage_threshold");

                // StraptableId
                b.Property<long?>("StraptableId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("straptable_id");

                // TankDescription
                b.Property<string>("TankDescription")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("tank_description");

                // TankGroup
                b.Property<long?>("TankGroup")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_group");

                // TankNumber
                b.Property<long?>("TankNumber")
                    .HasColumnType("INTEGER")
                    .HasColumnName("tank_number");

                // TestVendThreshold
                b.Property<double?>("TestVendThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("test_vend_threshold");

                // TheftThreshold
                b.Property<double?>("TheftThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("theft_threshold");

                // ThermalExpansionCoeff
                b.Property<double?>("ThermalExpansionCoeff")
                    .HasColumnType("REAL")
                    .HasColumnName("thermal_expansion_coeff");

                // UnaccountedDailyAlarmThreshold
                b.Property<double?>("UnaccountedDailyAlarmThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("unaccounted_daily_alarm_threshold");

                // UnexpectedSaleThreshold
                b.Property<double?>("UnexpectedSaleThreshold")
                    .HasColumnType("REAL")
                    .HasColumnName("unexpected_sale_threshold");

                // UnstableDeliveryTime
                b.Property<long?>("UnstableDeliveryTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("unstable_delivery_time");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                // UseCalibratedStraptable
                b.Property<bool?>("UseCalibratedStraptable")
                    .HasColumnType("bool")
                    .HasColumnName("use_calibrated_straptable");

                // VaporRecoveryType
                b.Property<long?>("VaporRecoveryType")
                    .HasColumnType("INTEGER")
                    .HasColumnName("vapor_recovery_type");

                // WaterMinFloatLevel
                b.Property<double?>("WaterMinFloatLevel")
                    .HasColumnType("REAL")
                    .HasColumnName("water_min_float_level");

                // WorkingCapacity
                b.Property<long?>("WorkingCapacity")
                    .HasColumnType("INTEGER")
                    .HasColumnName("working_capacity");

                b.HasKey("Id");

                b.HasIndex("StraptableId");

                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_tanks_tank_number");

                b.ToTable("tanks");
            });

            modelBuilder.Entity("Valdelio.Dbsch.ThermistorMeasurements", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // CreatedAt
                b.Property<DateTime?>("CreatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("created_at");

                // DeletedAt
                b.Property<DateTime?>("DeletedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("deleted_at");

                // MeasurementsId
                b.Property<long?>("MeasurementsId")
                    .HasColumnType("INTEGER")
                    .HasColumnName("measurements_id");

                // Th1Temperature
                b.Property<double?>("Th1Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("th1_temperature");

                // Th2Temperature
                b.Property<double?>("Th2Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("th2_temperature");

                // Th3Temperature
                b.Property<double?>("Th3Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("th3_temperature");

                // Th4Temperature
                b.Property<double?>("Th4Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("th4_temperature");

                // Th5Temperature
                b.Property<double?>("Th5Temperature")
                    .HasColumnType("REAL")
                    .HasColumnName("th5_temperature");

                // UpdatedAt
                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnType("datetime")
                    .HasColumnName("updated_at");

                b.HasKey("Id");

                b.ToTable("thermistor_measurements");
            });

            modelBuilder.Entity("Valdelio.Dbsch.Users", b =>
                {
                   // Id
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasColumnName("id");

                // IsAdmin
                b.Property<bool>("IsAdmin")
                    .HasColumnType("bool")
                    .HasColumnName("is_admin");

                // IsSuperAdmin
                b.Property<bool>("IsSuperAdmin")
                    .HasColumnType("bool")
                    .HasColumnName("is_super_admin");

                // Password
                b.Property<string>("Password")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("password");

                // Role
                b.Property<long>("Role")
                    .HasColumnType("INTEGER")
                    .HasColumnName("role");

                // Token
                b.Property<string>("Token")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("token");

                // Username
                b.Property<string>("Username")
                    .HasColumnType("varchar(255)")
                    .HasColumnName("username");

                b.HasKey("Id");

                b.ToTable("users");
            });

            modelBuilder.Entity("Valdelio.Dbsch.LldShutdowns", b =>
                {
                    b.HasOne("Valdelio.Dbsch.Llds", null)
                        .WithMany("LldShutdowns")
                        .HasForeignKey("LldsId");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Relays", b =>
                {
                    b.HasOne("Valdelio.Dbsch.Llds", null)
                        .WithMany("Relays")
                        .HasForeignKey("LldsId");

                    b.HasOne("Valdelio.Dbsch.Sensors", null)
                        .WithMany("Relays")
                        .HasForeignKey("SensorsId");

                    b.HasOne("Valdelio.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            modelBuilder.Entity("Valdelio.Dbsch.StraptableDetails", b =>
                {
                    b.HasOne("Valdelio.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            modelBuilder.Entity("Valdelio.Dbsch.Tanks", b =>
                {
                    b.HasOne("Valdelio.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });


        }
    }
}
