using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class CreateLldAlarms : Migration
    {
        /// <summary>
        /// This method records the whole model as it stood once this migration was applied. The
        /// migrations tooling compares the next model change against this snapshot to decide which
        /// schema operations to generate. Editing it by hand changes what a later migration adds or
        /// drops, without touching any database that already exists.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The product version is metadata that the tooling reads when comparing snapshots. It
            // has no effect on the schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Entities are named by string, so each name must match the full type name of the
            // entity class exactly. A mismatch is treated as a removed entity plus a new one.
            modelBuilder.Entity("Maglink.Dbsch.Calibrations", b =>
                {
                    // Every id is a long with INTEGER type and ValueGeneratedOnAdd, which makes it
                    // SQLite's rowid alias. Inserts that leave it unset get the next rowid, and an
                    // explicit duplicate value fails the primary key.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // The bigint columns holding times are longs rather than DateTime, so they are
                    // stored as plain numbers. Their unit is set by whatever code writes them.
                    // Comparisons and the measured_on indexes work on that number as stored.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnType("bigint")
                        .HasColumnName("calculated_on");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("calibration_status");

                    b.Property<double?>("CompletedPercent")
                        .HasColumnType("REAL")
                        .HasColumnName("completed_percent");

                    // The created_at, updated_at and deleted_at columns are nullable DateTime
                    // values with the "datetime" type name. Provider conversion decides how they
                    // are stored. A null deleted_at is the only state the schema distinguishes,
                    // and nothing here filters out rows where it is set.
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

                    // Index names set with HasDatabaseName share one namespace across the whole
                    // SQLite database. A new index cannot reuse any of these names, even on a
                    // different table.
                    b.HasIndex(new[] { "TankNumber" }).HasDatabaseName("idx_calibrations_tank_number");

                    b.ToTable("calibrations");
                });

            modelBuilder.Entity("Maglink.Dbsch.Contacts", b =>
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

                    b.ToTable("contacts");
                });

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

                    // This is the only unique constraint on a non-key column in the model.
                    // Inserting a second row with the same country_code fails. SQLite allows
                    // several rows whose country_code is null, because nulls never compare equal
                    // in a unique index.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            modelBuilder.Entity("Maglink.Dbsch.DailyReconciliations", b =>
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

                    // This index is not unique, so any number of reconciliation rows may share a
                    // tank_number, and null tank numbers are allowed.
                    b.HasIndex(new[] { "TankNumber" }).HasDatabaseName("idx_daily_reconciliations_tank_number");

                    b.ToTable("daily_reconciliations");
                });

            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // A non-nullable bool maps to a NOT NULL column. An insert through the model
                    // always sends false or true, never null.
                    b.Property<bool>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    // This property name differs from its column name (final_delivered_density).
                    // Raw SQL must use the column name and LINQ must use the property name.
                    // Renaming either side alone produces a rename in the next migration.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_density");

                    // The property DeliveryNetVolume maps to final_delivered_volume_comp.
                    // FinalDeliveredVolume below maps to final_delivered_volume, so the two are
                    // distinct columns despite the similar names.
                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");

                    b.Property<double>("DeliveryTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_temperature");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_weight");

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

                    // The index is declared on Id, which is already the primary key, while its
                    // name refers to another column. Changing the column list here alters the
                    // index the next migration creates.
                    b.HasIndex(new[] { "Id" }).HasDatabaseName("idx_deliveries_eltano");

                    b.HasIndex(new[] { "TankNumber" }).HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            modelBuilder.Entity("Maglink.Dbsch.Detections", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<long?>("Capability")
                        .HasColumnType("INTEGER")
                        .HasColumnName("capability");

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

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex(new[] { "Serial" }).HasDatabaseName("idx_detections_serial");

                    b.ToTable("detections");
                });

            modelBuilder.Entity("Maglink.Dbsch.FileRecords", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // All five data columns in this table are non-nullable. Rows inserted through
                    // the model therefore carry 0 or false instead of null when a value is left
                    // unset.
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

                    // This index on file_record_id is not unique, so more than one row may point
                    // to the same file record id.
                    b.HasIndex(new[] { "FileRecordId" }).HasDatabaseName("idx_file_records_file_record_id");

                    b.ToTable("file_records");
                });

            modelBuilder.Entity("Maglink.Dbsch.HoseMaps", b =>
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

                    // Enabled is bool? here, while the same flag on llds, sensors and tanks is a
                    // non-nullable bool. A hose map row can therefore have no enabled value at
                    // all, and readers have to handle null.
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

            modelBuilder.Entity("Maglink.Dbsch.HourlyReconciliations", b =>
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

                    b.HasIndex(new[] { "TankNumber" }).HasDatabaseName("idx_hourly_reconciliations_tank_number");

                    b.ToTable("hourly_reconciliations");
                });

            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // Aborted is nullable here but non-nullable on deliveries, so the two tables
                    // report a missing value differently.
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

                    // The leak threshold is stored as an integer here. Any fractional value is
                    // lost before it reaches the column.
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

                    b.HasIndex(new[] { "Id" }).HasDatabaseName("idx_leakages_id");

                    b.HasIndex(new[] { "TankNumber" }).HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            modelBuilder.Entity("Maglink.Dbsch.LldAlarms", b =>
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

                    // Both LeakRateThreshold and UserLeakRateThreshold map to differently named
                    // columns (threshold and user_threshold). Queries written in SQL must use
                    // those column names.
                    b.Property<double?>("LeakRateThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("threshold");

                    b.Property<long?>("LeakResult")
                        .HasColumnType("INTEGER")
                        .HasColumnName("leak_result");

                    // LldNumber and the three status columns are non-nullable. Every alarm row
                    // must carry them, and a value left unset is stored as 0.
                    b.Property<long>("LldNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_number");

                    b.Property<long>("LldStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_status");

                    // Together with lld_status, the set and clear columns hold status values as
                    // integers. The schema places no constraint on how the three relate.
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

                    b.HasIndex(new[] { "Id" }).HasDatabaseName("idx_lld_alarms_eltano");

                    b.HasIndex(new[] { "LldNumber" }).HasDatabaseName("idx_lld_alarms_lld_number");

                    // The index on measured_on speeds up ordering and range filtering on that
                    // timestamp. It does not stop two alarms from sharing a measurement time.
                    b.HasIndex(new[] { "MeasuredOn" }).HasDatabaseName("idx_lld_alarms_measured_on");

                    b.ToTable("lld_alarms");
                });

            modelBuilder.Entity("Maglink.Dbsch.LldLeakages", b =>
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

                    // The property LeakRate maps to the column "rate" in this table but to
                    // "leak_rate" in lld_alarms. The same property name therefore refers to
                    // different column names in the two tables.
                    b.Property<double?>("LeakRate")
                        .HasColumnType("REAL")
                        .HasColumnName("rate");

                    b.Property<double?>("LeakRateThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("threshold");

                    // LldNumber is nullable here, unlike in lld_alarms, so a leakage row may have
                    // no detector number.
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

                    b.HasIndex(new[] { "Id" }).HasDatabaseName("idx_lld_leakages_id");

                    b.HasIndex(new[] { "LldNumber" }).HasDatabaseName("idx_lld_leakages_lld_number");

                    b.ToTable("lld_leakages");
                });

            modelBuilder.Entity("Maglink.Dbsch.Llds", b =>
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

                    // These two properties are int rather than long and are non-nullable, unlike
                    // the long? properties around them. Both are stored as INTEGER, but values
                    // outside the 32-bit range cannot be read back into them.
                    b.Property<int>("LineCalibrationProcessCycles")
                        .HasColumnType("INTEGER")
                        .HasColumnName("line_calibration_process_cycles");

                    b.Property<long?>("LineCalibrationProcessStartOn")
                        .HasColumnType("bigint")
                        .HasColumnName("line_calibration_process_start_on");

                    b.Property<int>("LineCalibrationProcessStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("line_calibration_process_status");

                    b.Property<long?>("LineCalibrationProcessStopOn")
                        .HasColumnType("bigint")
                        .HasColumnName("line_calibration_process_stop_on");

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

                    // This mask is a single integer column. The schema keeps no rule on which bits
                    // may be set.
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

                    // This index is not unique, so nothing at the database level prevents two rows
                    // in llds from having the same lld_number.
                    b.HasIndex(new[] { "LldNumber" }).HasDatabaseName("idx_llds_lld_number");

                    b.ToTable("llds");
                });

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

                    // The table has both tank_id and tank_number, and neither is declared as a
                    // foreign key. The database does not check that either refers to an existing
                    // tank.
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

                    b.HasIndex(new[] { "MeasuredOn" }).HasDatabaseName("idx_measurements_measured_on");

                    b.ToTable("measurements");
                });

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

                    // Email, Print and Sms are non-nullable, so each channel flag is stored as
                    // false when it is not set.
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

                    b.ToTable("notifications");
                });

            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    // NotificationId and ContactId have no ValueGeneratedOnAdd, so both must be
                    // supplied on insert.
                    b.Property<long>("NotificationId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("notification_id");

                    b.Property<long>("ContactId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("contact_id");

                    // The composite key allows each notification and contact pair only once.
                    // Inserting the same pair again fails. Neither column is declared as a foreign
                    // key, so the database does not check that either id exists.
                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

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

                    // The column names "group" and "order" are SQL keywords. EF quotes them, but
                    // raw SQL must quote them as well.
                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");

                    // SQLite does not enforce the 255 in varchar(255). Longer JSON or text is
                    // stored in full, and any limit has to be applied by code.
                    b.Property<string>("Json")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("json");

                    // HasDefaultValue(false), together with ValueGeneratedOnAdd, makes EF leave
                    // this column out of an INSERT when the property holds false, so the database
                    // default applies instead. Because the default is also false, the stored
                    // result is the same either way.
                    b.Property<bool>("OnSensor")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bool")
                        .HasColumnName("on_sensor")
                        .HasDefaultValue(false);

                    b.Property<bool>("OnTank")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bool")
                        .HasColumnName("on_tank")
                        .HasDefaultValue(false);

                    b.Property<long?>("Order")
                        .HasColumnType("INTEGER")
                        .HasColumnName("order");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // ValueDateTime is a long stored as INTEGER here, while the column of the same
                    // name in settings is a DateTime. Code that copies values between options and
                    // settings must convert them.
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

                    // This index on product key is not unique.
                    b.HasIndex(new[] { "Key" }).HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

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

                    // LldsId, SensorsId and TanksId are nullable, so each relationship declared
                    // below is optional. A relay may belong to one owner, several or none. Their
                    // column names are lld_id, sensors_id and tank_id, and these do not follow a
                    // single pattern.
                    b.Property<long?>("LldsId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("lld_id");

                    b.Property<long?>("RelayNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("relay_number");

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

                    // These indexes have no explicit names, so they take the default names EF
                    // gives to foreign key indexes. Renaming a property changes the index name in
                    // the next migration.
                    b.HasIndex("LldsId");

                    b.HasIndex("SensorsId");

                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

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

                    // This index is on fueling_position, although its name refers to open sales.
                    // It is not unique and does not filter on complete.
                    b.HasIndex(new[] { "FuelingPosition" }).HasDatabaseName("idx_sales_open");

                    b.HasIndex(new[] { "Id" }).HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            modelBuilder.Entity("Maglink.Dbsch.ScheduledTests", b =>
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

                    // The columns from DeviceType to Type keep PascalCase names that match their
                    // properties, unlike the snake_case used elsewhere. Raw SQL has to use these
                    // exact names. "Time" and "Type" may also need quoting.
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

                    // Time here is a non-nullable INTEGER. Most other time fields are nullable
                    // bigint, so a scheduled test always has a time, which is 0 if it is never
                    // set.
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

            modelBuilder.Entity("Maglink.Dbsch.SensorAlarms", b =>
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

                    // As on lld_alarms, the set and clear values are non-nullable, while
                    // sensor_status itself may be null.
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

                    b.HasIndex(new[] { "Id" }).HasDatabaseName("idx_sensor_alarms_eltano");

                    b.HasIndex(new[] { "MeasuredOn" }).HasDatabaseName("idx_sensor_alarms_measured_on");

                    b.HasIndex(new[] { "SensorNumber" }).HasDatabaseName("idx_sensor_alarms_sensor_number");

                    b.ToTable("sensor_alarms");
                });

            modelBuilder.Entity("Maglink.Dbsch.Sensors", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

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

                    b.HasIndex(new[] { "SensorNumber" }).HasDatabaseName("idx_sensors_sensor_number");

                    b.ToTable("sensors");
                });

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

                    b.Property<string>("Key")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("key");

                    b.Property<long?>("Sequence")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sequence");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // This is the only value_date_time column mapped as DateTime. Its counterpart
                    // in options holds a long.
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

                    b.HasIndex(new[] { "Id" }).HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex(new[] { "TankNumber" }).HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            modelBuilder.Entity("Maglink.Dbsch.Spoolers", b =>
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

                    // Valid is a long stored under "bigint", not a bool, so it can hold values
                    // other than 0 and 1.
                    b.Property<long>("Valid")
                        .HasColumnType("bigint")
                        .HasColumnName("valid");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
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

                    // The property is StraptablesId but the column is straptable_id. The
                    // relationship defined later binds to the property name.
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

                    // This index lets a straptable's detail rows be fetched without a full table
                    // scan. It is not unique, so one straptable can have many detail rows.
                    b.HasIndex(new[] { "StraptablesId" }).HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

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

                    // TemperatureComp is a long in tank_alarms but a double in measurements. Any
                    // fraction is lost when an alarm copies the value in.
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

                    b.HasIndex(new[] { "Id" }).HasDatabaseName("idx_tank_alarms_eltano");

                    b.HasIndex(new[] { "MeasuredOn" }).HasDatabaseName("idx_tank_alarms_measured_on");

                    b.HasIndex(new[] { "TankNumber" }).HasDatabaseName("idx_tank_alarms_tank_number");

                    b.ToTable("tank_alarms");
                });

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

                    b.ToTable("tank_groups");
                });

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

                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<double?>("EvaporationFactor")
                        .HasColumnType("REAL")
                        .HasColumnName("evaporation_factor");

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

                    // StraptableId is nullable, so a tank may have no straptable. The relationship
                    // at the end of this method uses this property as its foreign key.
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

                    // This is the automatically named foreign key index for straptable_id. It
                    // stays next to the named tank_number index.
                    b.HasIndex("StraptableId");

                    // This index on tank_number is not unique, so the database allows two tanks
                    // with the same number.
                    b.HasIndex(new[] { "TankNumber" }).HasDatabaseName("idx_tanks_tank_number");

                    b.ToTable("tanks");
                });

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

                    // Password and Token are plain varchar columns with no constraint. What is
                    // stored in them is decided entirely by the code that writes them.
                    b.Property<string>("Password")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("password");

                    b.Property<string>("Token")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("token");

                    // Username has no unique index, so the database accepts duplicate usernames.
                    b.Property<string>("Username")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("username");

                    b.HasKey("Id");

                    b.ToTable("users");
                });

            // Relationships are configured in a second pass, after every entity type above has
            // been declared, so that each referenced type already exists in the snapshot.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    // Passing null as the navigation means relays are reachable only through the
                    // Relays collection on each owner. The foreign keys are nullable and no delete
                    // behaviour is set, so these are optional relationships and the provider's
                    // default for optional relationships applies when an owner is deleted.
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
                    // Details is the only way to reach these rows from a straptable. StraptablesId
                    // is nullable, so a detail row can exist without a parent.
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    // This gives tanks a Straptable navigation. WithMany() with no argument means
                    // straptables has no collection of tanks, unlike the Details collection above.
                    // The snapshot only records this foreign key. The calibrations straptable_id
                    // column has no such relationship, so the database does not check its
                    // references.
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
