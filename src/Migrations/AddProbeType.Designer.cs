using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

namespace Valdelio.Migrations
{
    public partial class AddProbeType : Migration    {
        /// <summary>
        /// The model this migration leaves behind. EF Core compares it with the snapshot of the
        /// next migration to work out what changed, so editing it alters future diffs but never
        /// touches a database that has already been migrated. Each table's shape here must match
        /// the entity classes and the model snapshot as they were at this migration.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The ProductVersion annotation is stored with the model as recorded. It does not
            // select the runtime EF Core version, and changing it does not alter any table.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Calibration runs per tank. tank_number holds a plain value here, not a foreign key,
            // so no relationship stops a tank number from pointing at a tank that does not exist.
            modelBuilder.Entity("Maglink.Dbsch.Calibrations", b =>
                {
                    // The rowid alias: in SQLite only an INTEGER PRIMARY KEY column aliases the
                    // rowid, so the type must stay spelled "INTEGER" for ids to be assigned on
                    // insert. Spelling it "bigint" would give an ordinary column that is no longer
                    // auto-filled. The same holds for every id column below.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // The bigint columns and the INTEGER columns both get SQLite integer affinity
                    // and store the same 64-bit values. Only the declared type name differs, so
                    // changing one spelling to the other produces a migration with no effect on
                    // the stored data.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnName("calculated_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnName("calibration_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("CompletedPercent")
                        .HasColumnName("completed_percent")
                        .HasColumnType("REAL");

                    // SQLite has no real datetime type. A "datetime" declaration gets NUMERIC
                    // affinity, and the stored form of DateTime values is decided by the
                    // provider's conversion, not by this declaration. The same applies to every
                    // created_at, updated_at and deleted_at column.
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

                    // The explicit name is what future migrations refer to when they drop or
                    // rebuild the index. Renaming it here would show up as a drop plus a create.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_calibrations_tank_number");

                    b.ToTable("calibrations");
                });

            // Contact details used by notifications. Rows are linked to notifications only through
            // the notifications_contacts join table.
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
                    // Longer strings are stored in full, so any 255-character limit has to be
                    // checked in code if it matters.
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

            // The only table here with a unique index. Its text columns are declared TEXT rather
            // than varchar(255), which stores them the same way.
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

                    // Unique index with a convention-derived name, because no HasDatabaseName is
                    // given. Inserting a second row with the same country_code fails. SQLite lets
                    // several rows have a NULL country_code, since NULLs are never equal in a
                    // unique index.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            // One row per tank per reconciliation period. open_time and close_time are stored as
            // integers, not datetime, so they follow whatever time encoding the writer uses, not
            // the DateTime conversion applied to created_at.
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

                    // The flag is stored as a bare integer. Its meaning, and whether it is a bit
                    // set, comes from the code that writes it, not from this schema.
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

            // Deliveries mixes nullable REAL measurements with four non-nullable doubles. Those
            // four are NOT NULL columns, so every insert must give them a value; a delivery with
            // no weight measured has to store a number such as 0.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Non-nullable bool, so the column is NOT NULL. It is declared "bool", which
                    // SQLite gives NUMERIC affinity, and values are stored as 0 or 1.
                    b.Property<bool>("Aborted")
                        .HasColumnName("aborted")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // The property name differs from the column name on purpose. Code uses
                    // DeliveryDensity, while SQL and reports see final_delivered_density. Renaming
                    // the property alone keeps the column; renaming the column here without a
                    // migration breaks reads.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnName("final_delivered_density")
                        .HasColumnType("REAL");

                    // DeliveryNetVolume maps to final_delivered_volume_comp. Do not confuse it
                    // with FinalDeliveredVolume just below, which maps to final_delivered_volume.
                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnName("final_delivered_volume_comp")
                        .HasColumnType("REAL");

                    b.Property<double>("DeliveryTemperature")
                        .HasColumnName("final_delivered_temperature")
                        .HasColumnType("REAL");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnName("final_delivered_weight")
                        .HasColumnType("REAL");

                    // eltano_on is an integer time-like stamp, kept apart from created_at and
                    // updated_at. Several tables carry it and index Id under an idx_*_eltano
                    // name.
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

                    // This index covers Id but is named after eltano. Any query built around
                    // eltano_on cannot use it, because the column it covers is id. Renaming it
                    // still has to keep the name unique across the database.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            // Devices found on the bus, looked up by serial through idx_detections_serial. Model,
            // module, position and similar columns are stored as plain integers with no link to
            // tanks or sensors.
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

                    // probe_type is stored both here and on tanks. The two columns are
                    // independent, and no constraint keeps them in agreement.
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

                    // The serial index is not unique, so the same serial can appear in more than
                    // one detection row. A lookup by serial can return several rows.
                    b.HasIndex("Serial")
                        .HasDatabaseName("idx_detections_serial");

                    b.ToTable("detections");
                });

            // Links a file-level record to a database row of a given type. db_record_id is not a
            // foreign key, because db_record_type decides which table it refers to, so no
            // constraint checks it.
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

                    // Non-nullable flag, so every insert must set it. Rows with false and rows
                    // with true both stay in the table; nothing here deletes them.
                    b.Property<bool>("Updated")
                        .HasColumnName("updated")
                        .HasColumnType("bool");

                    b.HasKey("Id");

                    b.HasIndex("FileRecordId")
                        .HasDatabaseName("idx_file_records_file_record_id");

                    b.ToTable("file_records");
                });

            // Maps a pump hose to up to two tanks. tank_number_1 and tank_number_2 are plain
            // numbers, and blend_ratio and the two offsets have no range checks at this level.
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

            // Hourly figures per tank. Duration is a plain integer; its unit is set by the writer.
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

            // A leak test result per tank. The regression_m and regression_q pair holds the fitted
            // line's slope and intercept as stored by the writer. Passed, valid and aborted are
            // nullable, so a row can exist before the outcome is known.
            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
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

                    // leak_threshold is an integer column here, while the other thresholds in this
                    // schema are REAL. Fractional values written to it would not round-trip as the
                    // same number.
                    b.Property<long?>("LeakThreshold")
                        .HasColumnName("leak_threshold")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("Passed")
                        .HasColumnName("passed")
                        .HasColumnType("bool");

                    b.Property<string>("Reason")
                        .HasColumnName("reason")
                        .HasColumnType("varchar(255)");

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

                    // Named index on the key column. Keep the name when editing, since a later
                    // migration addresses it by that name.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_leakages_id");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            // Alarm events for line leak detectors. The lld_number, lld_status, lld_status_set and
            // lld_status_clear columns are NOT NULL, so an alarm row cannot be written without
            // them.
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
                    // UserLeakRateThreshold maps to "user_threshold". lld_leakages uses the same
                    // column names, so raw SQL on either table has to use the short names.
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

                    // Alarm lookups by detector number and by time each have their own index. A
                    // query filtering on both uses only one of them.
                    b.HasIndex("LldNumber")
                        .HasDatabaseName("idx_lld_alarms_lld_number");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_lld_alarms_measured_on");

                    b.ToTable("lld_alarms");
                });

            // Line leak test results. The leak rate is stored in column "rate", not "leak_rate" as
            // in lld_alarms, so the same property name maps to different column names on the two
            // tables.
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

            // Actions to take when a line leak detector triggers. lld_id is the foreign key to
            // llds declared in the relationship section below. Without that declaration, the index
            // on it would be the only tie.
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

                    // The CLR name LldsId maps to column lld_id. The relationship below refers to
                    // the property name "LldsId", not the column name.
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

                    // No name is given, so EF derives one from the table and column. A rename of
                    // either changes the index name in the next migration.
                    b.HasIndex("LldsId");

                    b.ToTable("lld_shutdowns");
                });

            // Line leak detector configuration. The Relays and LldShutdowns collections declared
            // further down belong to it.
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

                    // A mask stored as a plain integer. Which bits mean which shutdown is defined
                    // outside this schema.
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

            // Periodic tank readings, indexed only by measured_on. tank_id and tank_number are
            // both stored, and neither is a declared foreign key. Queries by tank scan the table
            // unless they also filter on measured_on.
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

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_measurements_measured_on");

                    b.ToTable("measurements");
                });

            // Notification kinds and the channels enabled for each. email, print and sms are
            // non-nullable flags, so each insert must set all three.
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

            // Join table between notifications and contacts. Neither key column is generated, so
            // both must be supplied. With no relationship declared for it, deleting a notification
            // or contact does not remove matching rows here.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    b.Property<long>("NotificationId")
                        .HasColumnName("notification_id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ContactId")
                        .HasColumnName("contact_id")
                        .HasColumnType("INTEGER");

                    // Composite key in the order (NotificationId, ContactId). Inserting (3, 7)
                    // twice fails, while (3, 7) and (3, 8) can coexist. The key's index serves
                    // lookups by notification_id alone, but not by contact_id alone.
                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

            // Options row with typed value columns. value_date_time is an integer column with a
            // long property here, while settings.value_date_time is a DateTime stored as datetime.
            // Code that moves values between the two tables has to convert.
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

                    // "group", "order" and "key" are SQL keywords. EF quotes identifiers in the
                    // SQL it generates, but hand-written SQL against these columns must quote them
                    // too.
                    b.Property<string>("Group")
                        .HasColumnName("group")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Json")
                        .HasColumnName("json")
                        .HasColumnType("varchar(255)");

                    // ValueGeneratedOnAdd together with a database default of false. When the
                    // property holds the CLR default false, EF omits it from the INSERT and the
                    // column default fills in the same value. Any other default here would make an
                    // explicit false get replaced by that default.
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

            // Product definitions looked up by key through idx_product_types_key. The index is not
            // unique, so two products can share a key.
            modelBuilder.Entity("Maglink.Dbsch.ProductTypes", b =>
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

                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

            // A relay can belong to a line leak detector, a sensor or a tank. All three foreign
            // keys are nullable, and nothing in the schema requires exactly one of them to be set.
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

                    // The property TanksId maps to column tank_id. The relationship below uses
                    // "TanksId".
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

                    // Each of the three foreign keys has its own convention-named index, which
                    // keeps lookups of a parent's relays from scanning the table.
                    b.HasIndex("LldsId");

                    b.HasIndex("SensorsId");

                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            // Dispenser sale records. The B and C groups of delay, time and error flags are kept
            // as separate columns. complete is NOT NULL, so open sales must be stored with false.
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

                    // Named idx_sales_open but built on fueling_position only. A query for open
                    // sales gets no help from it on the complete column.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            // Column names here are PascalCase, unlike the snake_case used everywhere else except
            // the timestamps. Raw SQL must use "DeviceType", "Number", "Time" and "Type" exactly,
            // and "Time" is also a keyword that needs quoting in hand-written SQL.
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

                    // Time is a NOT NULL integer, unlike the nullable timestamps in other tables.
                    // Every scheduled test must carry one.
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

            // Alarm events for sensors. sensor_status_set and sensor_status_clear are NOT NULL,
            // while sensor_status itself is nullable.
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

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sensor_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_sensor_alarms_measured_on");

                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensor_alarms_sensor_number");

                    b.ToTable("sensor_alarms");
                });

            // Sensor configuration with two channels, A and B, each with its own position,
            // threshold, relay number and wiring flags. The six bool columns are NOT NULL, so
            // every insert sets them.
            modelBuilder.Entity("Maglink.Dbsch.Sensors", b =>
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

            // Typed key/value settings. key is text here, not an integer as in notifications and
            // product_types, and no index or uniqueness rule applies to it. Two rows can share a
            // key, so a lookup can return more than one.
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

            // Per-tank shift snapshots with initial and final levels, volumes, weights and ullage.
            // Two properties have names that differ from their columns: FinalDeliveryVolume and
            // FinalDeliveryVolumeComp map to final_delivered_volume and
            // final_delivered_volume_comp.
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

            // Outgoing message queue rows. Body is declared TEXT, while the other text columns are
            // varchar(255). In SQLite both get TEXT affinity, so the difference is in declaration
            // only.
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

                    b.Property<long>("Method")
                        .HasColumnName("method")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Subject")
                        .HasColumnName("subject")
                        .HasColumnType("varchar(255)");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // valid is a non-nullable long stored as bigint, not a bool, so values other
                    // than 0 and 1 can be stored.
                    b.Property<long>("Valid")
                        .HasColumnName("valid")
                        .HasColumnType("bigint");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            // The rows of a strapping table: level and volume pairs, each in the import unit and
            // in mm or litres. straptable_id is the foreign key declared below.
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

                    // The property StraptablesId maps to column straptable_id. Tanks and
                    // calibrations also have a straptable_id column, but their property name is
                    // StraptableId, without the "s".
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

                    // This is the index behind fetching one table's rows. It is not unique, so
                    // many detail rows share a straptable_id, as the one-to-many below expects.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            // Header for an imported strapping table. Separators and units are stored as integer
            // codes, and uploaded_on is an integer, not a datetime.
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

                    b.Property<long?>("UploadedOn")
                        .HasColumnName("uploaded_on")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("VolumeUnit")
                        .HasColumnName("volume_unit")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("straptables");
                });

            // Alarm events for tanks, with a snapshot of the reading at the time of the alarm.
            // probe_status_set and probe_status_clear are NOT NULL.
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

                    // temperature_comp is an INTEGER column with a long? property here, while
                    // measurements.temperature_comp is REAL with a double?. Copying a fractional
                    // value from a measurement into an alarm cannot keep the fraction.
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

            // Tank groups by number and description. tanks.tank_group holds a group number, with
            // no declared relationship to this table.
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

            // Tank configuration: alarm limits, leak test, calibration and delivery detection
            // settings, and probe details. The bool columns auto_calibration_enabled,
            // auto_leak_test_enabled and enabled are NOT NULL. use_calibrated_straptable is
            // nullable, so it can hold NULL as well as true and false.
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

                    // probe_type on tanks. It is stored alongside probe_model_label and
                    // probe_serial_label, with nothing tying it to detections.probe_type.
                    b.Property<long?>("ProbeType")
                        .HasColumnName("probe_type")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("ProbeVelocity")
                        .HasColumnName("probe_velocity")
                        .HasColumnType("REAL");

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

                    // Foreign key to straptables, declared in the relationship section. Because it
                    // is nullable, a tank can exist without a strapping table.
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

                    // working_capacity is an integer while max_volume is REAL, so the two cannot
                    // be compared as the same kind of value without conversion.
                    b.Property<long?>("WorkingCapacity")
                        .HasColumnName("working_capacity")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Convention-named index on the strapping-table foreign key.
                    // idx_tanks_tank_number below is not unique, so two tanks can share a tank
                    // number.
                    b.HasIndex("StraptableId");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tanks_tank_number");

                    b.ToTable("tanks");
                });

            // Login accounts. The password and token columns are plain varchar(255) with no unique
            // index on username, so two accounts can share a username.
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

            // Relationships are declared after all tables so every entity they name already exists
            // in the model. Entity calls for the same type merge with the earlier configuration;
            // they do not replace it.
            modelBuilder.Entity("Maglink.Dbsch.LldShutdowns", b =>
                {
                    // A null navigation name means LldShutdowns has no reference back to its
                    // detector. The inverse must still be a collection named "LldShutdowns" on
                    // Llds. The foreign key is nullable, so the relationship is optional, and EF's
                    // default for optional relationships sets the key to null on tracked
                    // dependents when the parent is deleted; it does not delete them.
                    b.HasOne("Maglink.Dbsch.Llds", null)
                        .WithMany("LldShutdowns")
                        .HasForeignKey("LldsId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    // Three optional one-to-many links from relays. A relay row may point at any
                    // combination of detector, sensor and tank, or at none of them.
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
                    // Straptables exposes its rows as "Details". A detail with a null
                    // StraptablesId belongs to no table.
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    // Unlike the other links, Tanks has a navigation named "Straptable".
                    // WithMany() is empty because Straptables has no collection of tanks, so many
                    // tanks may share one strapping table.
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
