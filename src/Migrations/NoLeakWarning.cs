/*
 * Adds one row to the options table in the statuses group and describes the whole entity model as
 * it stands once that row exists. Up runs a single raw INSERT, and Down deletes rows that match
 * the same group and value_int pair, so the two stay paired only while that number is identical in
 * both statements. No table, column or index is created, altered or dropped here. BuildTargetModel
 * declares every table by a string entity name, with its columns, store types, keys and indexes,
 * and then adds the relationships in separate blocks at its end. Entity Framework Core calls Up
 * when it applies the migration and Down when it reverts it.
 */
using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations;

/// <summary>
/// The DbContext attribute binds this migration to DataContext, so the migrations tooling lists and
/// applies it only for that context; if the assembly held several contexts, naming the wrong type
/// here would hide the migration from the intended database.
/// </summary>
[DbContext(typeof(DataContext))]
[Migration("20220215083653_NoLeakWarning")]
public class NoLeakWarning : Migration
{
    /// <summary>
    /// Changes data only, not schema, so it leaves every table and column defined in the model
    /// below exactly as it was before this migration. It runs once per database, when the history
    /// table does not yet list this migration's id.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Inside the C# verbatim string each doubled quote becomes one double quote in the SQL,
        // which is how "options", "group" and "order" reach the database quoted; GROUP and ORDER
        // are SQL keywords, so the column list would not parse without the quotes. id is left out
        // so the database assigns it. deleted_at, value_date_time, value_real and value_text are
        // left out too, so they stay null. on_tank is set TRUE explicitly, which the column's
        // default of false would not supply.
        migrationBuilder.Sql(
                    @"INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2022-02-15 00:00:00', '2022-02-15 00:00:00', 'statuses', 20, 524288, '', 'NO LEAK TEST', TRUE, FALSE);"
            );
    }

    /// <summary>
    /// Reverses Up by deleting rather than by restoring a saved state. It has no record of the id
    /// the insert received, so it matches on group and value_int only. Every statuses row holding
    /// 524288 is removed, including any second copy, and if no row matches, the statement affects
    /// zero rows and raises no error.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Uses the same keyword quoting as Up; "group" must stay quoted here as well, or the WHERE
        // clause would fail to parse.
        migrationBuilder.Sql(@"DELETE FROM ""options"" WHERE ""group"" = 'statuses' AND value_int = 524288;");
    }

    /// <summary>
    /// Describes the model after this migration, naming entity types by strings instead of CLR
    /// types so that it does not depend on the current entity classes; EF Core exposes the result
    /// through the migration's TargetModel property. None of the calls below is sent to the
    /// database by this migration, because Up and Down issue only the two raw statements. The
    /// option row Up adds is data, so it does not appear in this model.
    /// </summary>
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        // Stores a plain string annotation on the model; it does not change any column, key or
        // index mapping declared below.
        modelBuilder
            .HasAnnotation("ProductVersion", "3.1.4");

        // Every entity block below follows the same pattern: a long Id marked ValueGeneratedOnAdd,
        // an explicit column name and store type for each property, nullable CLR types such as
        // long?, double? and DateTime? for columns that may hold null, a HasKey call and a closing
        // ToTable call. In this table, straptable_id is a plain nullable column; the relationships
        // at the end of the method do not include it, so the database does not check it against
        // straptables.
        modelBuilder.Entity("Maglink.Dbsch.Calibrations", b =>
            {
                // ValueGeneratedOnAdd tells EF Core that the database supplies this value on
                // insert. An entity whose Id is still 0, the CLR default, is treated as having no
                // key yet, and after SaveChanges the assigned id is read back into the property.
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // calculated_on, initial_time and final_time are stored as bigint, while counts
                // and statuses such as calibration_status use INTEGER; both map to a CLR long, so
                // only the declared column type differs between them.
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

                // created_at, updated_at and deleted_at recur as nullable datetime columns on most
                // tables, so a row may have no value in any of the three; countries, file_records,
                // product_types and users have none of them.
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

                // Makes id the primary key; together with ValueGeneratedOnAdd, each row gets a
                // unique id assigned by the database.
                b.HasKey("Id");

                // A non-unique index: several calibration rows may share one tank_number, and the
                // index only speeds lookups by that column. Its name is set explicitly, so the
                // database index carries exactly this name rather than one chosen by convention.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_calibrations_tank_number");

                b.ToTable("calibrations");
            });

        // Holds name, email and phone as varchar(255) with no index or unique constraint, so the
        // same email or phone may appear on several rows. Contacts are linked to notifications
        // only through notifications_contacts, and no foreign key ties the two tables together.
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

        // Unlike most tables, countries has no timestamp columns, and its two string columns use
        // TEXT instead of varchar(255).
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

                // IsUnique makes the database reject a second row that has the same country_code.
                // No HasDatabaseName call follows, so the index takes the name EF Core builds by
                // convention.
                b.HasIndex("CountryCode")
                    .IsUnique();

                b.ToTable("countries");
            });

        // Each row carries a tank_number, an open_time and close_time stored as bigint, and
        // opening and closing product and water figures together with quantities such as
        // deliveries, sale and evaporation. Every quantity is a nullable REAL, so a missing figure
        // is stored as null rather than as 0.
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

                // sale and sale_compensated are two separate columns; neither one is derived from
                // the other in this model.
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

                // A non-unique index on tank_number, so many reconciliation rows per tank are
                // allowed and lookups by tank are indexed.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_daily_reconciliations_tank_number");

                b.ToTable("daily_reconciliations");
            });

        // aborted and the four delivery figures just below are non-nullable, so every row must
        // hold values for aborted, final_delivered_density, final_delivered_volume_comp,
        // final_delivered_temperature and final_delivered_weight. All the initial and final
        // readings are nullable.
        modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
            {
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");

                // A non-nullable bool, unlike the nullable aborted column in leakages, so each
                // delivery row stores true or false and never null.
                b.Property<bool>("Aborted")
                    .HasColumnName("aborted")
                    .HasColumnType("bool");

                b.Property<DateTime?>("CreatedAt")
                    .HasColumnName("created_at")
                    .HasColumnType("datetime");

                b.Property<DateTime?>("DeletedAt")
                    .HasColumnName("deleted_at")
                    .HasColumnType("datetime");

                // Property and column names differ for these four: DeliveryDensity maps to
                // final_delivered_density, DeliveryNetVolume to final_delivered_volume_comp,
                // DeliveryTemperature to final_delivered_temperature and DeliveryWeight to
                // final_delivered_weight. Raw SQL must use the column names, while LINQ queries
                // use the property names.
                b.Property<double>("DeliveryDensity")
                    .HasColumnName("final_delivered_density")
                    .HasColumnType("REAL");

                b.Property<double>("DeliveryNetVolume")
                    .HasColumnName("final_delivered_volume_comp")
                    .HasColumnType("REAL");

                b.Property<double>("DeliveryTemperature")
                    .HasColumnName("final_delivered_temperature")
                    .HasColumnType("REAL");

                b.Property<double>("DeliveryWeight")
                    .HasColumnName("final_delivered_weight")
                    .HasColumnType("REAL");

                // eltano_on appears in deliveries, measurements, sales, sensor_alarms, shifts and
                // tank_alarms, and in each of them it is a nullable bigint mapped from a property
                // named EltanoOn.
                b.Property<long?>("EltanoOn")
                    .HasColumnName("eltano_on")
                    .HasColumnType("bigint");

                // Maps to final_delivered_volume, a separate column from
                // final_delivered_volume_comp, which the DeliveryNetVolume property above reads;
                // the two are not linked by the model.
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

                // initial_tank_status and final_tank_status are nullable INTEGER values stored as
                // they are; no relationship or check constraint limits them.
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

                // The index name ends in "eltano", but the indexed column is id, not
                // eltano_on.
                b.HasIndex("Id")
                    .HasDatabaseName("idx_deliveries_eltano");

                // A non-unique index on tank_number, so lookups of deliveries by tank are indexed
                // and many deliveries may share a tank.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_deliveries_tank_number");

                b.ToTable("deliveries");
            });

        // Stores one row per detected device, with model, module, address, probe and version
        // details, all of them nullable. The serial is a plain varchar(255).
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

                // A non-unique index, so it speeds searches by serial but does not stop two
                // detection rows from holding the same serial.
                b.HasIndex("Serial")
                    .HasDatabaseName("idx_detections_serial");

                b.ToTable("detections");
            });

        // Has no timestamps, and apart from the generated Id every column is non-nullable with no
        // default, so each insert writes db_record_id, db_record_type, file_record_id, file_type
        // and updated as given; a property left at 0 or false is stored as 0 or false.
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

                // A non-unique index on file_record_id, so several rows may point at the same file
                // record id and lookups by it are indexed.
                b.HasIndex("FileRecordId")
                    .HasDatabaseName("idx_file_records_file_record_id");

                b.ToTable("file_records");
            });

        // Each row holds a hose_number and pump_number, two tank numbers, two offsets and a
        // blend_ratio. tank_number_1 and tank_number_2 are plain numbers with no foreign key to
        // tanks, so the database does not check that those tanks exist. No index is declared
        // besides the primary key.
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

        // Each row carries a time stored as bigint and a duration stored as INTEGER, with volume,
        // level, density and temperature readings and a set of variance columns, every one of them
        // nullable.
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

                // A non-unique index on tank_number, so many hourly rows may exist per tank and
                // lookups by tank are indexed.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_hourly_reconciliations_tank_number");

                b.ToTable("hourly_reconciliations");
            });

        // aborted, passed and valid are nullable bool here, so each can be true, false or null.
        // The test figures, the regression_m and regression_q coefficients and reason are nullable
        // as well, so a row may be stored before those values exist.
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

                // leak_threshold is stored as INTEGER, while hourly_leakage and
                // final_leaked_volume are REAL, so fractional thresholds are not kept by this
                // column.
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

                b.HasIndex("Id")
                    .HasDatabaseName("idx_leakages_id");

                // A non-unique index on tank_number, so many leak test rows may share a tank and
                // lookups by tank are indexed.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_leakages_tank_number");

                b.ToTable("leakages");
            });

        // Has both tank_id and tank_number as nullable INTEGER columns; no relationship is
        // declared for tank_id here, unlike the one relays uses, so the database checks neither
        // value.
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

                // temperature_comp is a nullable REAL in this table; the column of the same name
                // in tank_alarms is mapped as long? and INTEGER, so moving a value between the two
                // tables needs a conversion.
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

                // A non-unique index on measured_on, the bigint column that supports lookups and
                // range queries over measurement times; rows with the same measured_on are
                // allowed.
                b.HasIndex("MeasuredOn")
                    .HasDatabaseName("idx_measurements_measured_on");

                b.ToTable("measurements");
            });

        // email, print and sms are non-nullable bools, so every notification row stores all three
        // channels as true or false. key is a nullable INTEGER with no index.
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

        // This table has no Id column; each row is a pair made of a notification_id and a
        // contact_id.
        modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
            {
                b.Property<long>("NotificationId")
                    .HasColumnName("notification_id")
                    .HasColumnType("INTEGER");

                b.Property<long>("ContactId")
                    .HasColumnName("contact_id")
                    .HasColumnType("INTEGER");

                // The composite key lets each pair appear only once, so inserting the same
                // notification and contact pair a second time fails. No foreign key is declared
                // for either column, so the database does not check either id against
                // notifications or contacts.
                b.HasKey("NotificationId", "ContactId");

                b.ToTable("notifications_contacts");
            });

        // This is the table Up inserts into and Down deletes from. The raw SQL names its columns
        // as strings that are not checked against this mapping, so renaming a column here, group
        // for instance, also requires changing both statements.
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

                // Maps to the group column that Down filters on; it is a varchar(255) with no
                // index and no unique constraint.
                b.Property<string>("Group")
                    .HasColumnName("group")
                    .HasColumnType("varchar(255)");

                b.Property<string>("Json")
                    .HasColumnName("json")
                    .HasColumnType("varchar(255)");

                // ValueGeneratedOnAdd together with HasDefaultValue(false) means EF Core leaves
                // this column out of an insert while the property holds the CLR default false, and
                // the database default then supplies false; a true value is sent explicitly. In
                // both cases the stored value equals the property value.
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

                // The "order" column that Up fills; like group, it needs quoting in raw SQL
                // because ORDER is a keyword.
                b.Property<long?>("Order")
                    .HasColumnName("order")
                    .HasColumnType("INTEGER");

                b.Property<DateTime?>("UpdatedAt")
                    .HasColumnName("updated_at")
                    .HasColumnType("datetime");

                // In this table value_date_time is long? stored as INTEGER, while
                // settings.value_date_time is DateTime? stored as datetime, so values cannot be
                // copied between the two tables without a conversion.
                b.Property<long?>("ValueDateTime")
                    .HasColumnName("value_date_time")
                    .HasColumnType("INTEGER");

                // The column Up sets to 524288 and Down matches on; it has no index or unique
                // constraint.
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

        // Has no timestamps. coeff_comp is a nullable REAL, and key has a non-unique index, so
        // several product types may share a key.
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

        // SensorsId and TanksId are the foreign key properties used by the relationships declared
        // at the end of this method. TanksId maps to a column named tank_id, not tanks_id, so raw
        // SQL must use tank_id.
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

                // A non-nullable bool, so each relay row stores internal as true or false.
                b.Property<bool>("Internal")
                    .HasColumnName("internal")
                    .HasColumnType("bool");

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

                // These two indexes have no explicit name, so EF Core names them by convention;
                // they back the lookups on the two foreign keys declared below.
                b.HasIndex("SensorsId");

                b.HasIndex("TanksId");

                b.ToTable("relays");
            });

        // complete is a non-nullable bool. The b and c columns come in pairs (delay_b and delay_c,
        // errors_flags_b and errors_flags_c, time_b and time_c) stored side by side, with both
        // time columns as bigint.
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

                // idx_sales_open covers fueling_position only, and it is non-unique, so many sales
                // may share a fueling position.
                b.HasIndex("FuelingPosition")
                    .HasDatabaseName("idx_sales_open");

                b.HasIndex("Id")
                    .HasDatabaseName("idx_sales_eltano");

                b.ToTable("sales");
            });

        // Unlike the other tables, most columns here keep PascalCase names identical to their
        // properties (DeviceType, Number, Param1 to Param4, Time, Type), so raw SQL must use these
        // spellings. DeviceType, Number, Time and Type are non-nullable, and Time is stored as
        // INTEGER rather than bigint.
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

        // sensor_status_set and sensor_status_clear are non-nullable, so every alarm row needs
        // both values, while sensor_status itself is nullable. Three indexes follow, on id,
        // measured_on and sensor_number.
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

                // A non-unique index on sensor_number, so many alarm rows may share a sensor and
                // lookups by sensor number are indexed.
                b.HasIndex("SensorNumber")
                    .HasDatabaseName("idx_sensor_alarms_sensor_number");

                b.ToTable("sensor_alarms");
            });

        // Channels A and B have identical sets of columns: position, relay number, threshold, and
        // normally-closed and relay-internal flags. The four channel flags, enabled and internal
        // are non-nullable bools. The relationship at the end of this method gives Sensors a
        // Relays collection.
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

                // A non-unique index on sensor_number, so it speeds lookups but does not stop two
                // sensors from sharing a number.
                b.HasIndex("SensorNumber")
                    .HasDatabaseName("idx_sensors_sensor_number");

                b.ToTable("sensors");
            });

        // Stores values by group and key in typed columns: value_int, value_real, value_text and
        // value_date_time. No unique constraint covers group and key, so the database accepts two
        // rows with the same pair, and sequence is a plain nullable INTEGER.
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

        // Holds initial and final snapshots per tank, each with level, volume, weight, ullage,
        // temperature and water figures, all nullable, and a time stored as bigint.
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

                // FinalDeliveryVolume maps to final_delivered_volume and FinalDeliveryVolumeComp
                // to final_delivered_volume_comp, so the property names and column names differ in
                // this pair.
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

                // A non-unique index on tank_number, so many shifts per tank are allowed and
                // lookups by tank are indexed.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_shifts_tank_number");

                b.ToTable("shifts");
            });

        // body is TEXT, while subject and email are varchar(255). method and valid are
        // non-nullable, and valid is stored as a bigint number rather than a bool.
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

                b.Property<long>("Valid")
                    .HasColumnName("valid")
                    .HasColumnType("bigint");

                b.HasKey("Id");

                b.ToTable("spoolers");
            });

        // Each detail row gives a level and a volume in two forms, millimetres and litres and the
        // import units, plus difference columns; all of them are nullable. StraptablesId maps to
        // the column straptable_id and links each row to straptables through the relationship at
        // the end of this method.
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

                // Indexes the foreign key column straptable_id, so fetching all the detail rows of
                // one straptable is an indexed lookup; the index is not unique, since one
                // straptable has many details.
                b.HasIndex("StraptablesId")
                    .HasDatabaseName("idx_straptable_details");

                b.ToTable("straptable_details");
            });

        // decimal_separator and field_separator are stored as INTEGER, as are level_unit,
        // volume_unit and uploaded_on. Tanks refer to this table through their own straptable_id,
        // and its detail rows refer to it through straptable_details.straptable_id.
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

        // Carries the same reading columns as measurements, plus ack_status and the non-nullable
        // probe_status_set and probe_status_clear, so every tank alarm row needs both of those
        // values.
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

                b.Property<long?>("TankId")
                    .HasColumnName("tank_id")
                    .HasColumnType("INTEGER");

                b.Property<long?>("TankNumber")
                    .HasColumnName("tank_number")
                    .HasColumnType("INTEGER");

                b.Property<double?>("Temperature")
                    .HasColumnName("temperature")
                    .HasColumnType("REAL");

                // temperature_comp is mapped here as long? and INTEGER, while
                // measurements.temperature_comp is double? and REAL, so a fractional value has no
                // place in this column.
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

                // A non-unique index on tank_number; together with the indexes on id and
                // measured_on, this table has three indexes besides its primary key.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_tank_alarms_tank_number");

                b.ToTable("tank_alarms");
            });

        // group_number is a nullable INTEGER. tanks.tank_group is a plain number with no
        // relationship to this table, so the database does not check that the group exists.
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

        // Stores each tank's configuration: alarm levels, automatic leak test settings,
        // calibration segments, delivery and loss thresholds, offsets and capacity.
        // AutoCalibrationEnabled, AutoLeakTestEnabled and Enabled are non-nullable bools, while
        // every other setting may be null.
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

                // Nullable bool, so it holds three states, true, false or null, unlike the
                // non-nullable enabled flags above.
                b.Property<bool?>("UseCalibratedStraptable")
                    .HasColumnName("use_calibrated_straptable")
                    .HasColumnType("bool");

                b.Property<long?>("VaporRecoveryType")
                    .HasColumnName("vapor_recovery_type")
                    .HasColumnType("INTEGER");

                b.Property<double?>("WaterMinFloatLevel")
                    .HasColumnName("water_min_float_level")
                    .HasColumnType("REAL");

                // working_capacity is stored as INTEGER, while max_volume is REAL, so fractional
                // capacities are only kept in max_volume.
                b.Property<long?>("WorkingCapacity")
                    .HasColumnName("working_capacity")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // No name is given, so EF Core names this index by convention; it backs the
                // foreign key to straptables declared below.
                b.HasIndex("StraptableId");

                // A non-unique index on tank_number, so it speeds lookups but does not stop two
                // tanks from sharing a number.
                b.HasIndex("TankNumber")
                    .HasDatabaseName("idx_tanks_tank_number");

                b.ToTable("tanks");
            });

        // Has no timestamps; is_admin and is_super_admin are non-nullable bools. No unique index
        // is declared on username, so the database accepts duplicate usernames.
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

        // Calling Entity again with a name already used returns the same entity type, so these
        // blocks add relationships to the relays, straptable_details and tanks definitions above
        // instead of creating new types.
        modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
            {
                // Links relays.sensors_id to sensors. The null first argument means Relays has no
                // navigation back to its sensor, and "Relays" is the collection on Sensors. The
                // key is nullable, so the relationship is optional, and a relay row may have no
                // sensor.
                b.HasOne("Maglink.Dbsch.Sensors", null)
                    .WithMany("Relays")
                    .HasForeignKey("SensorsId");

                // Links relays.tank_id to tanks, with Tanks also exposing a Relays collection.
                // Because both keys are optional, a relay row may point at a sensor, a tank, both
                // or neither.
                b.HasOne("Maglink.Dbsch.Tanks", null)
                    .WithMany("Relays")
                    .HasForeignKey("TanksId");
            });

        modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
            {
                // Links each detail row to its straptable through straptable_id and gives
                // Straptables a Details collection; the nullable key lets a detail row exist with
                // no parent.
                b.HasOne("Maglink.Dbsch.Straptables", null)
                    .WithMany("Details")
                    .HasForeignKey("StraptablesId");
            });

        modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
            {
                // Gives Tanks a Straptable navigation through straptable_id. WithMany() has no
                // argument, so Straptables has no collection of tanks; from a straptable, only its
                // Details can be reached.
                b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                    .WithMany()
                    .HasForeignKey("StraptableId");
            });
#pragma warning restore 612, 618
    }
}
