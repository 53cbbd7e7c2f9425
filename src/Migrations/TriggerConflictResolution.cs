/*
 * Applies a data-only change to the options table and carries a description of the entity model
 * the database should match afterwards. Up first deletes any statuses row whose value_int is
 * 524288. It then inserts two statuses rows, one reusing that value and one with 1048576, so
 * 524288 ends with exactly one row whatever was there before. Down deletes rows holding either
 * value. BuildTargetModel describes every table, column type, key, index and foreign key by string
 * entity names. EF Core's migration tooling compares against that description when the next
 * migration is created; Up and Down never read it.
 */
using Valdelio.Dbsch;
using Valdelio.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Valdelio.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to DataContext, so only that context's
    /// migration run picks it up. The Migration attribute supplies the id that EF Core sorts
    /// migrations by. EF Core writes that id into its history table once Up has run, which keeps a
    /// database from applying the migration twice.
    /// </summary>
    [DbContext(typeof(DataContext))]
    [Migration("20220215105243_TriggerConflictResolution")]
    public class TriggerConflictResolution : Migration
    {
        /// <summary>
        /// Runs two raw SQL commands in a fixed order. The delete must come first because the
        /// options model shown below has no unique constraint on group and value_int. Inserting
        /// without the delete could leave two 524288 status rows side by side.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Matches on group and value_int alone, so a row with that value is removed whatever
            // its order, description or deleted_at. group is wrapped in double quotes because
            // GROUP is an SQL keyword. Each doubled quote inside the verbatim string becomes one
            // quote character in the SQL.
            migrationBuilder.Sql(@"DELETE FROM ""options"" WHERE ""group"" = 'statuses' AND value_int = 524288;");

            // Both inserts travel in one Sql call separated by a semicolon, so the provider must
            // accept several statements in one command. Omitted columns take their database
            // defaults: id, deleted_at, value_date_time, value_real and value_text; id comes from
            // the key generation set up in the model. order is quoted like group because ORDER is
            // a keyword. The rows take order 20 and 21 and value_int 524288 and 1048576, the
            // second exactly twice the first. on_tank and on_sensor are set explicitly, TRUE/TRUE
            // then TRUE/FALSE, instead of relying on the model's false default.
            migrationBuilder.Sql(
                @"INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2022-02-15 00:00:00', '2022-02-15 00:00:00', 'statuses', 20, 524288, '', 'STP Controller', TRUE, TRUE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2022-02-15 00:00:00', '2022-02-15 00:00:00', 'statuses', 21, 1048576, '', 'NO LEAK TEST', TRUE, FALSE);");
        }

        /// <summary>
        /// Deletes both status rows; it does not restore whatever the deleted 524288 row held
        /// before Up ran.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The IN list covers both values at once, so any statuses row holding 1048576 is
            // removed too, including one that existed before Up ran. Running Up again after this
            // Down therefore starts from no rows for either value.
            migrationBuilder.Sql(@"DELETE FROM ""options"" WHERE ""group"" = 'statuses' AND value_int IN (524288, 1048576);");
        }

        /// <summary>
        /// Describes the whole model as it stands after this migration, entity by entity, using
        /// string entity names instead of CLR types. Column names and store types are set
        /// explicitly for every property, so a property's C# name never decides its column.
        /// Relationships are declared in separate Entity blocks after all the table definitions.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the product version string as a model annotation; it adds no table, column
            // or index to the model below.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Maps calibrations: a long key, nullable timing and progress fields, and a
            // straptable_id column. Tanks declares a foreign key to straptables on its own
            // straptable_id, but no relationship is configured here. This straptable_id is
            // therefore an ordinary nullable integer that the schema does not check against
            // straptables.
            modelBuilder.Entity("Maglink.Dbsch.Calibrations", b =>
                {
                    // Every entity with an Id in this model uses this shape for its key: a long
                    // stored as INTEGER and marked ValueGeneratedOnAdd. EF Core therefore sends no
                    // id on insert and reads back the value the database assigns.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // calculated_on, like final_time and initial_time below, is a long stored as
                    // bigint rather than a date type. The model gives no unit for it, so it
                    // compares and sorts only as a number.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnName("calculated_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnName("calibration_status")
                        .HasColumnType("INTEGER");

                    // The only floating-point field in this entity. It is stored as REAL and
                    // nullable, and the model places no range on it, so the schema itself accepts
                    // any value.
                    b.Property<double?>("CompletedPercent")
                        .HasColumnName("completed_percent")
                        .HasColumnType("REAL");

                    // created_at, updated_at and deleted_at appear on most entities here as
                    // nullable datetime columns, and the model sets no default or value generation
                    // for them. The inserts in Up write created_at and updated_at explicitly and
                    // leave deleted_at out.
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

                    // Segment counts are whole numbers stored as long in INTEGER, unlike
                    // completed_percent, which is REAL.
                    b.Property<long?>("NumberOfCompletedSegments")
                        .HasColumnName("number_of_completed_segments")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("StraptableId")
                        .HasColumnName("straptable_id")
                        .HasColumnType("INTEGER");

                    // tank_number is nullable here and appears across many tables. No foreign key
                    // in this model ties it to tanks, so rows connect to a tank only by holding an
                    // equal value.
                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // A named, non-unique index on tank_number, so per-tank lookups can use it
                    // while one tank may still have many calibration rows.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_calibrations_tank_number");

                    // ToTable fixes the table name, so the table keeps this name even if the
                    // entity's string name or CLR type changes.
                    b.ToTable("calibrations");
                });

            // Maps contacts: a key, three nullable varchar(255) text columns and the usual
            // timestamps, with no index beyond the primary key. Its only link to notifications is
            // through notifications_contacts, which declares no foreign keys in this model.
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

                    // email, name and phone are nullable strings with store type varchar(255).
                    // Whether that length is enforced depends on the database provider, not on
                    // this model.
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

            // Maps countries with TEXT columns instead of varchar(255). Unlike most tables here,
            // it has no timestamp columns.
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

                    // A unique index on country_code, so the database rejects a second row with
                    // the same code. No name is given, so EF Core's naming convention supplies
                    // one.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            // Maps daily_reconciliations. Each row carries opening and closing product stock,
            // density, temperature and water for a tank, plus REAL figures for deliveries, sales,
            // evaporation, theft, test vend, water and unaccounted volume. Every measured field is
            // nullable, so a row can be stored before all of its figures are filled.
            modelBuilder.Entity("Maglink.Dbsch.DailyReconciliations", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Bookstock")
                        .HasColumnName("bookstock")
                        .HasColumnType("REAL");

                    // open_time and close_time are long values in bigint columns, not datetime.
                    // They compare as plain numbers and carry no time zone of their own.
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

                    // event_flag is a nullable long in an INTEGER column; the model puts no
                    // constraint on which values it may hold.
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

                    // sale and sale_compensated are separate REAL columns, so both figures are
                    // stored; neither is derived from the other by the schema.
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

                    // A named, non-unique index on tank_number for per-tank queries, matching the
                    // one on calibrations.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_daily_reconciliations_tank_number");

                    b.ToTable("daily_reconciliations");
                });

            // Maps deliveries with initial and final tank readings around each delivery. Unlike
            // most tables here, several columns are non-nullable: aborted and the four final
            // delivered values. An insert through EF Core always writes them, using false or 0
            // when the entity leaves them unset.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // aborted is a required bool here, while leakages maps its aborted column as a
                    // nullable bool. Code reading both tables has to handle null only for
                    // leakages.
                    b.Property<bool>("Aborted")
                        .HasColumnName("aborted")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // Property and column names differ here: DeliveryDensity reads
                    // final_delivered_density, and the next three properties follow the same
                    // pattern. Raw SQL must use these column names, not the property names.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnName("final_delivered_density")
                        .HasColumnType("REAL");

                    // DeliveryNetVolume maps to final_delivered_volume_comp, while
                    // FinalDeliveredVolume below maps to final_delivered_volume. They are two
                    // distinct columns, one required and one nullable.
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

                    // final_tank_status and initial_tank_status are nullable longs in INTEGER. The
                    // model sets no allowed range, so any integer value fits.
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

                    // A second, named index on the key column Id, next to the primary key on the
                    // same column. It is not declared unique.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    // A named, non-unique index on tank_number, so several deliveries per tank are
                    // allowed and per-tank lookups are indexed.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            // Maps detections. Each row holds device, model, module, address, position, probe and
            // software version fields, plus a serial string and a description. serial has a named
            // index but no unique constraint, so two rows may share a serial.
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

                    // probe_length is the only REAL column in this entity; every other numeric
                    // field is a nullable long in INTEGER.
                    b.Property<double?>("ProbeLength")
                        .HasColumnName("probe_length")
                        .HasColumnType("REAL");

                    b.Property<long?>("ProbeType")
                        .HasColumnName("probe_type")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Serial")
                        .HasColumnName("serial")
                        .HasColumnType("varchar(255)");

                    // software_version is stored as a nullable long, so a version must fit in one
                    // integer rather than a dotted string.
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

            // Maps file_records, which has no timestamps and no nullable columns. Every column is
            // a required long or bool, so EF Core writes all of them on insert. Each row pairs a
            // db_record_id and db_record_type with a file_record_id and file_type, plus an updated
            // flag.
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

                    // A named, non-unique index on file_record_id, so lookups by that id are
                    // indexed while several rows may carry the same one.
                    b.HasIndex("FileRecordId")
                        .HasDatabaseName("idx_file_records_file_record_id");

                    b.ToTable("file_records");
                });

            // Maps hose_maps. Each row links a pump_number and hose_number to up to two tank
            // numbers, with a blend_ratio and one offset per tank. Every field is nullable,
            // including enabled, so null and false are separate states.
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

                    // tank_number_1 and tank_number_2 are plain nullable columns with no foreign
                    // key to tanks. The schema does not check that the numbered tanks exist.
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

            // Maps hourly_reconciliations: a time, a duration, per-period product and water
            // volumes, density, level and sales. It also has variance columns for deliveries,
            // evaporation, temperature, water and unaccounted volume. Every field apart from the
            // key is nullable.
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

                    // duration is INTEGER while time below is bigint. Both are nullable longs in
                    // C#, so the store type is the only difference between them.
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

                    // A named, non-unique index on tank_number, the same per-tank pattern the
                    // other reconciliation and reading tables use.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_hourly_reconciliations_tank_number");

                    b.ToTable("hourly_reconciliations");
                });

            // Maps leakages with initial and final tank readings laid out like deliveries. It adds
            // the result fields passed, valid and reason, the hourly and final leaked volumes, and
            // regression_m and regression_q. Every field here is nullable, including the bools,
            // unlike deliveries, where aborted and the final delivered values are required.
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

                    // leak_threshold is a nullable long in INTEGER, so it holds whole numbers
                    // only, while hourly_leakage and final_leaked_volume are REAL.
                    b.Property<long?>("LeakThreshold")
                        .HasColumnName("leak_threshold")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("Passed")
                        .HasColumnName("passed")
                        .HasColumnType("bool");

                    b.Property<string>("Reason")
                        .HasColumnName("reason")
                        .HasColumnType("varchar(255)");

                    // regression_m and regression_q are stored as two separate REAL columns. The
                    // model records both numbers but not how they are combined.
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

                    // A named index on the key column Id, declared in addition to the primary key
                    // on that column.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_leakages_id");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            // Maps measurements: product, water, density and temperature readings with their
            // compensated values. Each row holds both tank_id and tank_number, and neither is tied
            // to tanks by a foreign key in this model. The only named index is on measured_on.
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

                    // measured_on is a nullable long in bigint. It is indexed below, so range
                    // filters on it can use the index.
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

                    // temperature_comp is REAL here, while tank_alarms maps a column of the same
                    // name as a nullable long in INTEGER.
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

            // Maps notifications: three required bool columns, email, print and sms, plus a name
            // and a nullable key. Its contacts are linked only through notifications_contacts.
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

                    // email here is a required bool, while contacts.email is a varchar(255)
                    // string. The same column name holds different types in the two tables.
                    b.Property<bool>("Email")
                        .HasColumnName("email")
                        .HasColumnType("bool");

                    // key is a nullable long with no index or unique constraint, so several
                    // notifications may share a key value.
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

            // Maps notifications_contacts, which has no Id of its own. Its primary key is the pair
            // of notification_id and contact_id, so each pair can be stored only once, while
            // either id may repeat with different partners.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    // Neither key column is ValueGeneratedOnAdd, so every insert must supply both
                    // ids. No foreign key is configured, so the schema does not check that they
                    // exist in notifications or contacts.
                    b.Property<long>("NotificationId")
                        .HasColumnName("notification_id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ContactId")
                        .HasColumnName("contact_id")
                        .HasColumnType("INTEGER");

                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

            // Maps the options table that Up and Down change. Rows are grouped by the group string
            // and ordered by order. value_int, value_real, value_text and value_date_time hold the
            // value, and on_tank and on_sensor carry flags with a database default of false. No
            // index or unique constraint covers group and value_int, so Up's delete-then-insert is
            // what keeps 524288 from appearing twice.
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

                    // Up and Down filter on this column with the literal statuses. Rows in any
                    // other group are never touched by them, even if they hold 524288 or 1048576.
                    b.Property<string>("Group")
                        .HasColumnName("group")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Json")
                        .HasColumnName("json")
                        .HasColumnType("varchar(255)");

                    // ValueGeneratedOnAdd with HasDefaultValue(false) means that when OnSensor
                    // equals the CLR default false, EF Core leaves the column out of the INSERT.
                    // The database default, also false, then applies, so the stored value is the
                    // same either way. Raw SQL that omits the column gets false too.
                    b.Property<bool>("OnSensor")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("on_sensor")
                        .HasColumnType("bool")
                        .HasDefaultValue(false);

                    // on_tank follows the same rule. Both rows that Up inserts set it to TRUE
                    // explicitly, so the default never applies to them.
                    b.Property<bool>("OnTank")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("on_tank")
                        .HasColumnType("bool")
                        .HasDefaultValue(false);

                    // order is a nullable long. Up gives the new status rows 20 and 21, and
                    // nothing in the schema stops another row in the group from holding the same
                    // order.
                    b.Property<long?>("Order")
                        .HasColumnName("order")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // value_date_time is a nullable long in INTEGER here, while settings maps its
                    // value_date_time as datetime. Moving a value between the two tables needs a
                    // conversion.
                    b.Property<long?>("ValueDateTime")
                        .HasColumnName("value_date_time")
                        .HasColumnType("INTEGER");

                    // value_int is the column Up and Down match on. It is a nullable long, so
                    // 524288 and 1048576 fit easily, and rows with null here never match either
                    // statement.
                    b.Property<long?>("ValueInt")
                        .HasColumnName("value_int")
                        .HasColumnType("INTEGER");

                    // value_real and value_text sit beside value_int. Up leaves them out of its
                    // inserts, so the new status rows take their database defaults there.
                    b.Property<double?>("ValueReal")
                        .HasColumnName("value_real")
                        .HasColumnType("REAL");

                    b.Property<string>("ValueText")
                        .HasColumnName("value_text")
                        .HasColumnType("varchar(255)");

                    b.HasKey("Id");

                    b.ToTable("options");
                });

            // Maps product_types: a compensation coefficient, a name, a key and a second integer
            // code column. key has a named index but no unique constraint.
            modelBuilder.Entity("Maglink.Dbsch.ProductTypes", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // coeff_comp is a nullable REAL, so a product type may exist without a
                    // coefficient.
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

            // Maps relays. Each row has a relay_number, a required internal flag, a trigger_status
            // and two optional owners: a sensor through sensors_id and a tank through tank_id.
            // Both foreign keys are declared in the relationship block near the end of this
            // method.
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

                    b.Property<long?>("RelayNumber")
                        .HasColumnName("relay_number")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("SensorsId")
                        .HasColumnName("sensors_id")
                        .HasColumnType("INTEGER");

                    // The property is TanksId but the column is tank_id. SQL must use tank_id,
                    // while the relationship block refers to the property name TanksId.
                    b.Property<long?>("TanksId")
                        .HasColumnName("tank_id")
                        .HasColumnType("INTEGER");

                    // trigger_status is a nullable long in INTEGER; the model sets no range for
                    // it.
                    b.Property<long?>("TriggerStatus")
                        .HasColumnName("trigger_status")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    // These two HasIndex calls give no name, so EF Core's naming convention
                    // supplies one. Indexing each foreign key column speeds up finding the relays
                    // of a given sensor or tank.
                    b.HasIndex("SensorsId");

                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            // Maps sales: readings labelled B and C (time, delay and error flags), a transaction
            // volume, a cumulative volume, a meter id, a fueling position, an event id and a
            // required complete flag.
            modelBuilder.Entity("Maglink.Dbsch.Sales", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // complete is the only required field besides the key; every other column in
                    // sales can be null.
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

                    // errors_flags_b and errors_flags_c are nullable longs; the model does not
                    // define which values they take.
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

                    // time_b and time_c are bigint while delay_b and delay_c are INTEGER. All four
                    // hold a C# long.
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

                    // The index named idx_sales_open covers fueling_position alone and is not
                    // unique, so many sales may share a fueling position.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    // A named index on the key column Id, declared in addition to the primary key.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            // Maps scheduled_tests. Its own columns use names spelled exactly like the properties
            // (DeviceType, Number, Param1 to Param4, Time, Type), while the timestamps stay
            // snake_case. Raw SQL against this table must use both spellings as written.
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

                    // DeviceType, Number, Time and Type are required longs, so EF Core always
                    // writes them, using 0 when unset. Param1 to Param4 are optional REALs.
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

                    // Time is a required long in INTEGER, unlike the bigint time columns in other
                    // tables; both forms hold a C# long.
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

            // Maps sensor_alarms: sensor number, status, value, product and water levels, a
            // nullable ack_status and the required sensor_status_set and sensor_status_clear
            // columns. It has three indexes: on Id, measured_on and sensor_number.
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

                    // sensor_status_clear and sensor_status_set are non-nullable, unlike
                    // sensor_status. An insert through EF Core that leaves them unset stores 0.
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

                    // A named, non-unique index on sensor_number, so one sensor may have many
                    // alarm rows and lookups by sensor are indexed.
                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensor_alarms_sensor_number");

                    b.ToTable("sensor_alarms");
                });

            // Maps sensors. Each sensor has two channels, A and B, and each channel has its own
            // normally-closed flag, position, relay-internal flag, relay number and threshold. The
            // Relays collection reached from a sensor is filled through relays.sensors_id.
            modelBuilder.Entity("Maglink.Dbsch.Sensors", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // The channel bools are required, so the normally-closed and relay-internal
                    // flags are always true or false, while each channel's position, relay number
                    // and threshold can be null.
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

                    // enabled and internal are required bools here, unlike hose_maps, where
                    // enabled is nullable.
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

                    // A named, non-unique index on sensor_number, so the schema allows two sensors
                    // with the same number.
                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensors_sensor_number");

                    b.ToTable("sensors");
                });

            // Maps settings, which has the same value columns as options but uses a string key and
            // a sequence instead of order, json and the two flags. Its value_date_time is a true
            // datetime column.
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

                    // key is a nullable varchar(255) with no index or unique constraint, so two
                    // rows may share a key.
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

            // Maps shifts: initial and final product level, volume, compensated volume, weight,
            // ullage, temperature and water readings per tank, plus final delivered volumes. All
            // readings are nullable.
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

                    // FinalDeliveryVolume maps to final_delivered_volume and
                    // FinalDeliveryVolumeComp to final_delivered_volume_comp. Property and column
                    // names differ, so SQL must use the column names.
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

                    // A named index on the key Id alongside the primary key, followed by the usual
                    // per-tank index on tank_number.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            // Maps spoolers: each row holds an email, a subject and a TEXT body, plus required
            // method and valid numbers.
            modelBuilder.Entity("Maglink.Dbsch.Spoolers", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // body is TEXT, while every other string column in this entity is
                    // varchar(255).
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

                    // valid is a required long stored as bigint, while valid in leakages is a
                    // nullable bool. The shared name does not mean a shared type.
                    b.Property<long>("Valid")
                        .HasColumnName("valid")
                        .HasColumnType("bigint");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            // Maps straptable_details. Each row holds level_mm and volume_lt alongside
            // level_import_unit and volume_import_unit, the differences diff_lt and
            // diff_import_unit, and an average_calibration number. Each row can belong to a
            // straptable through straptable_id.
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

                    // StraptablesId maps to straptable_id and is the foreign key used in the
                    // relationship block near the end. Because it is nullable, a detail row may
                    // exist without a straptable.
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

                    // A named, non-unique index on straptable_id, so fetching all details of one
                    // straptable is indexed.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            // Maps straptables: a filename, the separators and units used for its data, and an
            // uploaded_on number. Its Details collection is filled through
            // straptable_details.straptable_id, and tanks reference it through their own
            // straptable_id.
            modelBuilder.Entity("Maglink.Dbsch.Straptables", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    // decimal_separator and field_separator are stored as nullable longs, not as
                    // characters or strings.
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

                    // uploaded_on is a nullable long in INTEGER rather than datetime, like the
                    // other numeric time columns here.
                    b.Property<long?>("UploadedOn")
                        .HasColumnName("uploaded_on")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("VolumeUnit")
                        .HasColumnName("volume_unit")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("straptables");
                });

            // Maps tank_alarms with the reading columns of measurements, plus probe_status_set,
            // probe_status_clear and ack_status. It has three named indexes: on Id, measured_on
            // and tank_number.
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

                    // probe_status_clear and probe_status_set are required longs, so EF Core
                    // writes 0 for them when unset, while probe_status stays nullable.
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

                    // temperature_comp here is a nullable long in INTEGER, while measurements
                    // stores it as REAL; the two columns share a name but not a type.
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

            // Maps tank_groups: a group_number and a description. No foreign key connects
            // tanks.tank_group to this table.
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

            // Maps tanks, the widest entity: alarm levels, leak test, calibration, delivery
            // detection, loss thresholds and offsets per tank. Only auto_calibration_enabled,
            // auto_leak_test_enabled and enabled are required; every other setting can be null.
            // straptable_id is its one foreign key, declared at the end.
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

                    // alarm_h, alarm_hh, alarm_l, alarm_ll and alarm_water are nullable REALs. The
                    // model sets no ordering between them, so the schema accepts any combination
                    // of values.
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

                    // The four auto_leak_test numbers are nullable longs.
                    // auto_leak_test_volume_percent being INTEGER means only whole percentages can
                    // be stored.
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

                    // max_calibration_cycles and required_calibration_cycles are nullable longs;
                    // nothing in the schema requires one to be at least the other.
                    b.Property<long?>("MaxCalibrationCycles")
                        .HasColumnName("max_calibration_cycles")
                        .HasColumnType("INTEGER");

                    // max_level and max_volume are nullable REALs, while working_capacity below is
                    // a nullable long in INTEGER.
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

                    // tank_number is nullable and its index below is not unique, so the schema
                    // allows two tanks with the same number.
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

                    // use_calibrated_straptable is a nullable bool, unlike the three required
                    // enable flags, so a tank can leave it unset.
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

                    // An unnamed index on straptable_id, the column behind the Straptable
                    // relationship; EF Core's naming convention supplies its name.
                    b.HasIndex("StraptableId");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tanks_tank_number");

                    b.ToTable("tanks");
                });

            // Maps users: username, password and token strings plus two required admin bools. No
            // index or unique constraint is declared on username.
            modelBuilder.Entity("Maglink.Dbsch.Users", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // is_admin and is_super_admin are separate required bools, so each user row
                    // stores both flags independently.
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

            // A second Entity block for relays that adds only relationships. Each HasOne passes
            // null as the navigation name, so a relay has no property pointing back to its sensor
            // or tank; the collection sits on the other side as Relays. Both foreign keys are
            // nullable longs, so each relationship is optional. A relay may belong to a sensor, a
            // tank, both or neither.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    b.HasOne("Maglink.Dbsch.Sensors", null)
                        .WithMany("Relays")
                        .HasForeignKey("SensorsId");

                    // TanksId here names the property; its column is tank_id, as set in the relays
                    // table block above.
                    b.HasOne("Maglink.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            // Links each detail row to its straptable through StraptablesId. The straptable
            // exposes the rows as Details, and a detail row has no navigation back.
            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            // Unlike the other two, this relationship has a navigation on the dependent side:
            // Straptable on tanks. WithMany() is empty, so a straptable has no collection of its
            // tanks, and several tanks may point to the same straptable.
            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
        }
    }
}
