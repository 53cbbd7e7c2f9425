/*
 * Schema migration for DataContext: Up adds a nullable sensors_id column to the relays table and
 * indexes it, and Down drops that index and then the column. BuildTargetModel never touches the
 * database; it rebuilds, entity by entity, the whole model the context has once this step is
 * applied, and EF exposes that as the migration's target model. In that model Relays gains a
 * SensorsId property mapped to sensors_id, an index on it and an optional link to Sensors, and all
 * three must keep agreeing with the column and index names that Up and Down use. Properties, keys
 * and indexes for every entity come first. The relationships among relays, sensors, tanks,
 * straptables and straptable details are declared at the end, after every entity they refer to.
 */
using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    /// <summary>
    /// Binds the migration to DataContext, so the tools apply it only for that context. The
    /// Migration attribute supplies the identifier that EF writes to its migrations history table
    /// once the step has run. EF orders migrations by sorting these identifiers as strings, so the
    /// identifier must stay unchanged for databases that have already applied it.
    /// </summary>
    [DbContext(typeof(DataContext))]
    [Migration("20211123075423_AddSensorRelays")]
    public class AddSensorRelays : Migration
    {
        /// <summary>
        /// The column has to exist before an index can be built over it, so the two operations run
        /// in this order. sensors_id is nullable and no default is given, so every relay already in
        /// the table gets NULL there. For example, a table that holds three relays ends up with
        /// three rows whose sensors_id is NULL, each linked to no sensor. Up emits only these two
        /// operations.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No column type is passed, so the provider picks the type it uses for long. The
            // target model below records INTEGER for this property, with the CLR type long?, which
            // matches the nullable column.
            migrationBuilder.AddColumn<long>(
                 name: "sensors_id",
                 table: "relays",
                 nullable: true);

            // IX_relays_sensors_id is the name EF derives for an index on relays.sensors_id that
            // has no explicit name. That is why HasIndex("SensorsId") in the target model carries
            // no HasDatabaseName. If the name were changed here alone, Down and the model would
            // refer to an index that does not exist.
            migrationBuilder.CreateIndex(
                name: "IX_relays_sensors_id",
                table: "relays",
                column: "sensors_id");
        }

        /// <summary>
        /// Undoes Up in reverse order. The index depends on the column, so it is dropped first; on
        /// databases that refuse to drop an indexed column, dropping the column while the index
        /// still exists would fail. Any relay-to-sensor links stored in sensors_id are gone once
        /// this runs.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Must use the same index name that Up created. The table argument tells the provider
            // which table the index belongs to.
            migrationBuilder.DropIndex(
                name: "IX_relays_sensors_id",
                table: "relays");

            // Removes sensors_id together with all its values. Nothing in this method copies them
            // elsewhere first.
            migrationBuilder.DropColumn(
                name: "sensors_id",
                table: "relays");
        }

        /// <summary>
        /// Describes the complete model of the context after Up. Entity and property names are
        /// given as strings, so the method depends on no CLR entity class. EF builds the
        /// migration's TargetModel from it. Changing a line here changes only what EF believes the
        /// schema to be, not the schema itself, because this method issues no SQL.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Stores the ProductVersion annotation on the model. It describes the tooling, not the
            // schema, and affects no table.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Maps Calibrations to the calibrations table. calculated_on, initial_time and
            // final_time hold long values in bigint columns rather than datetime. To the database
            // they are plain numbers, and any time meaning comes from the code that reads them.
            modelBuilder.Entity("Maglink.Dbsch.Calibrations", b =>
                {
                    // The key is a long marked ValueGeneratedOnAdd. When id is still 0 at insert,
                    // EF leaves it out of the INSERT and reads the database-assigned value back
                    // into the entity after SaveChanges. Every entity below with an Id key repeats
                    // this pattern; the notifications_contacts link table uses a composite key
                    // instead.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // Declared as bigint, whereas most other long properties here use INTEGER. The
                    // CLR side is long? in both cases; only the declared type name differs.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnType("bigint")
                        .HasColumnName("calculated_on");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("calibration_status");

                    // completed_percent is a nullable REAL. The model sets no range on it, so
                    // nothing here limits it to 0 through 100.
                    b.Property<double?>("CompletedPercent")
                        .HasColumnType("REAL")
                        .HasColumnName("completed_percent");

                    // created_at, updated_at and deleted_at recur on most tables as nullable
                    // datetime columns. Nothing in this model fills them, and no query filter on
                    // deleted_at is configured, so rows with deleted_at set are still returned by
                    // ordinary queries.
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

                    // straptable_id here is only a nullable integer column. Unlike
                    // Tanks.StraptableId, it gets no relationship at the end of this method, so
                    // the model does not tie a calibration to any straptables row, and the
                    // database does not check the value.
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

                    // The explicit name keeps the database index as idx_calibrations_tank_number
                    // instead of EF's default IX_calibrations_tank_number. The index is not
                    // unique, so several calibrations may share one tank number.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_calibrations_tank_number");

                    // The table name is set explicitly. Without it, EF would fall back to the name
                    // of the context's DbSet property or of the entity.
                    b.ToTable("calibrations");
                });

            // Contacts holds name, email and phone strings plus the timestamp columns, with no
            // index besides the key. notifications_contacts further down has a contact_id column,
            // but no relationship between the two tables is configured here, so the link is by
            // value only.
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

                    // varchar(255) is only the declared type name. The model sets no HasMaxLength,
                    // so EF does not know a limit for this property; whether longer text is
                    // rejected or stored depends on the database.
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

            // Countries has only a code and a description, both TEXT, and none of the timestamp
            // columns most other tables carry.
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

                    // This is the only unique index in the model. A second row with a country_code
                    // equal to an existing one makes SaveChanges fail with a database error rather
                    // than add the row. The index has no explicit name, so EF calls it
                    // IX_countries_country_code.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            // Daily reconciliation rows carry a tank_number, opening and closing product stock,
            // density, temperature and water stock, and movement columns such as deliveries, sale,
            // sale_compensated, evaporation, theft, test_vend and unaccounted. All of these are
            // nullable REAL. open_time and close_time are bigint, like the other non-datetime time
            // columns.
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

                    // event_flag is a nullable integer. The model attaches no meaning or check
                    // constraint to it, so any value the code writes is stored as given.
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

                    // Non-unique index on tank_number under an explicit name, so many daily rows
                    // may belong to one tank.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_daily_reconciliations_tank_number");

                    b.ToTable("daily_reconciliations");
                });

            // Deliveries mixes required and nullable columns. aborted and the four Delivery*
            // properties use non-nullable CLR types, so their columns are NOT NULL, and an entity
            // that never sets them saves false or 0.0 rather than NULL. Every other measured value
            // may be NULL.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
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

                    // Property and column names differ for these four: DeliveryDensity,
                    // DeliveryNetVolume, DeliveryTemperature and DeliveryWeight are stored in
                    // final_delivered_density, final_delivered_volume_comp,
                    // final_delivered_temperature and final_delivered_weight. LINQ queries use the
                    // property names, while raw SQL has to use the column names.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_density");

                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");

                    b.Property<double>("DeliveryTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_temperature");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_weight");

                    // eltano_on is a nullable bigint holding a long. It appears with the same name
                    // and type on deliveries, measurements, sales, sensor_alarms, shifts and
                    // tank_alarms.
                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    // FinalDeliveredVolume maps to final_delivered_volume and sits next to
                    // DeliveryNetVolume's final_delivered_volume_comp. These are two separate
                    // columns, and only the second is NOT NULL.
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

                    // The initial and final tank status fields are nullable integers. The model
                    // places no limit on which codes they may hold.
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

                    // This index covers the key column id, under the name
                    // idx_deliveries_eltano.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    // Non-unique index on tank_number under an explicit name.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            // Detections rows carry device, model, module and module_address numbers, position and
            // sub_position, probe type and length, number of floats, software version, a serial
            // string and descriptive text. All of them are nullable, so a row may be saved with
            // any subset filled.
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

                    // software_version is a long, so a version stored here is a single integer
                    // rather than a dotted string.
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

                    // The index on serial is named but not unique, so the same serial may appear
                    // on several detection rows, and a lookup by serial can return more than one.
                    b.HasIndex("Serial")
                        .HasDatabaseName("idx_detections_serial");

                    b.ToTable("detections");
                });

            // FileRecords has no nullable column and none of the timestamp columns. Every long and
            // the updated flag are required, so each row must carry db_record_id, db_record_type,
            // file_record_id and file_type. Any left unset save as 0, or as false for updated.
            modelBuilder.Entity("Maglink.Dbsch.FileRecords", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // db_record_id is a plain integer column. No relationship is configured for
                    // it, so the database does not check it against any table.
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

                    // Non-unique index on file_record_id, so several rows may share one value.
                    b.HasIndex("FileRecordId")
                        .HasDatabaseName("idx_file_records_file_record_id");

                    b.ToTable("file_records");
                });

            // HoseMaps rows pair a pump_number and hose_number with up to two tank numbers, a
            // blend ratio and two offsets. None of these columns is indexed or related to tanks in
            // this model. All are nullable, including enabled, which is bool? here while
            // Sensors.Enabled and Tanks.Enabled are required.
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

                    b.Property<bool?>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<long?>("HoseNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("hose_number");

                    // offset_1 and offset_2 are mapped from Offset1 and Offset2, so the column
                    // names gain an underscore the property names lack; tank_number_1 and
                    // tank_number_2 follow the same pattern.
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

            // Hourly rows hold product level, gross and net product volume, density, water volume
            // and average temperature, with a set of *_variance columns. time is bigint and
            // duration an integer.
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

                    // time is a nullable bigint and is not indexed, so a query filtered only by
                    // time gets no index from this model.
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

                    // Only tank_number is indexed on this table, under an explicit name.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_hourly_reconciliations_tank_number");

                    b.ToTable("hourly_reconciliations");
                });

            // Leakages rows keep initial and final level, volume, compensated volume, temperature,
            // water and tank status, plus final_leaked_volume, hourly_leakage, a reason text and
            // the regression_m and regression_q values. aborted, passed and valid are nullable
            // bools, so each can be true, false or NULL. That is three states, and a filter such
            // as passed == false does not match rows where passed is NULL.
            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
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

                    // leak_threshold maps to long?, so a fractional threshold cannot be held in
                    // this property; the threshold columns on tanks are REAL.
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

                    // Index on id, the key column, under the name idx_leakages_id.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_leakages_id");

                    // Non-unique index on tank_number under an explicit name.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            // Measurement rows store raw and compensated values side by side (density and
            // density_comp, product_volume and product_volume_comp, temperature and
            // temperature_comp), plus density_level, product and water level, water volume, probe
            // status, tank_id, tank_number, measured_on and eltano_on. All of them are nullable.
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

                    // tank_id is a plain nullable column. No relationship to tanks is configured,
                    // so the database keeps no link between a measurement and a tanks row, and a
                    // tank_id with no matching tank is accepted.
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

                    // Non-unique index on measured_on under an explicit name. Several measurements
                    // may share one measured_on value, for example two tanks read at the same
                    // moment.
                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_measurements_measured_on");

                    b.ToTable("measurements");
                });

            // Each notification has a name, a nullable long key and three required bool columns:
            // email, print and sms. Because these are non-nullable, a new row saves false for any
            // of the three left unset.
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

                    b.Property<bool>("Email")
                        .HasColumnType("bool")
                        .HasColumnName("email");

                    // Key is long? on this entity, while Settings.Key is a string. No relationship
                    // joins either key to another table.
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

            // A link table with only two columns and a composite key of (notification_id,
            // contact_id). Neither part is generated, so the caller must set both ids before
            // saving. Adding the pair (1, 2) twice fails, because the key forbids duplicates.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    b.Property<long>("NotificationId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("notification_id");

                    b.Property<long>("ContactId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("contact_id");

                    // Key column order is NotificationId, then ContactId, so the key's index
                    // serves lookups by notification_id alone. Lookups by contact_id alone get no
                    // index from this model.
                    b.HasKey("NotificationId", "ContactId");

                    // No relationship ties this table to notifications or contacts in this model,
                    // so a pair may name ids that have no matching row.
                    b.ToTable("notifications_contacts");
                });

            // Options rows carry group, order and description fields, a json string declared
            // varchar(255), two required flags, and four typed value columns: value_int,
            // value_real, value_text and value_date_time.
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

                    // group and order are SQL keywords. EF quotes the identifiers it generates,
                    // but hand-written SQL against this table has to quote them as well.
                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");

                    b.Property<string>("Json")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("json");

                    // ValueGeneratedOnAdd with HasDefaultValue(false) lets the database supply
                    // on_sensor. EF leaves the column out of an INSERT when the property still
                    // holds the CLR default. That default is also false, so a new option saves
                    // false either way, and true is sent explicitly.
                    b.Property<bool>("OnSensor")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bool")
                        .HasColumnName("on_sensor")
                        .HasDefaultValue(false);

                    // on_tank follows the same default rule as on_sensor: an unset flag reaches
                    // the database as its default, false.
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

                    // value_date_time maps to long? with column type INTEGER, so code reading it
                    // as a date has to convert it. Settings.value_date_time below is a datetime
                    // column.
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

            // ProductTypes rows carry a name, a compensation coefficient, a nullable long key and
            // a second integer code column. Only key is indexed.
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

                    // The index on key is named but not unique, so two product types can share one
                    // key, and a lookup by key may return both.
                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

            // Relays now has two nullable foreign-key columns: sensors_id, created by Up, and
            // tank_id. Each is indexed under EF's default name. A relay may point to a sensor, a
            // tank, both or neither, because nothing here requires either link.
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

                    // internal is a required bool, so a relay saved without setting it stores
                    // false.
                    b.Property<bool>("Internal")
                        .HasColumnType("bool")
                        .HasColumnName("internal");

                    b.Property<long?>("RelayNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("relay_number");

                    // This is the property for the column Up adds. Its long? type matches the
                    // nullable column, and the relationship at the end of this method refers to it
                    // by the name SensorsId.
                    b.Property<long?>("SensorsId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sensors_id");

                    // TanksId is stored in tank_id, not tanks_id. The default index name therefore
                    // follows the column, giving IX_relays_tank_id.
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

                    // Left unnamed, so EF calls it IX_relays_sensors_id, the exact name Up creates
                    // and Down drops. An explicit name here would make the model and the database
                    // disagree.
                    b.HasIndex("SensorsId");

                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            // Sales rows pair two sets of fields suffixed B and C (time, delay and error flags)
            // with meter, event and fueling position numbers, transaction and cumulative volume,
            // and a required complete flag, which saves false when unset.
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

                    // errors_flags_b and errors_flags_c are plain nullable integers. Whatever
                    // flags they encode are read outside the schema; the model declares nothing
                    // about them.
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

                    // time_b and time_c are bigint while delay_b and delay_c are INTEGER. All four
                    // map to long? on the CLR side.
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

                    // The index named idx_sales_open covers fueling_position. It is not unique and
                    // has no filter, so it spans every sale, complete or not.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    // Second index on id, the key column, under the name idx_sales_eltano.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            // ScheduledTests keeps the property casing for DeviceType, Number, Param1 through
            // Param4, Time and Type, unlike the snake_case names elsewhere; only the id and
            // timestamp columns use snake_case. Raw SQL has to use these exact names.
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

                    // DeviceType, Number, Time and Type are required longs, so a test saved
                    // without them stores 0 in each. Param1 to Param4 are the only optional
                    // fields.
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

                    // Time is a required long declared INTEGER, whereas the time columns in most
                    // other tables are nullable bigint.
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

            // Sensor alarm rows hold the sensor number, status and value, product and water level,
            // ack_status and the measured_on and eltano_on numbers. Besides the key, only
            // sensor_status_set and sensor_status_clear are required.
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

                    // sensor_status_clear and sensor_status_set are non-nullable longs, so an
                    // alarm saved without them stores 0 in both rather than NULL.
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

                    // Three indexes on this table: one on id under the name
                    // idx_sensor_alarms_eltano, one on measured_on and one on sensor_number. None
                    // is unique.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sensor_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_sensor_alarms_measured_on");

                    // Non-unique index on sensor_number, so every alarm of one sensor shares an
                    // entry value.
                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensor_alarms_sensor_number");

                    b.ToTable("sensor_alarms");
                });

            // Sensor configuration with two channels, A and B, each described by the same five
            // fields: normally-closed flag, position, relay-internal flag, relay number and
            // threshold. These relay fields hold the same kind of data as relays.internal and
            // relays.relay_number, but only by value. The row link this migration adds runs from
            // relays.sensors_id to sensors.id.
            modelBuilder.Entity("Maglink.Dbsch.Sensors", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    // The bool channel fields are required and the numeric ones are nullable. A
                    // sensor with an unused channel B therefore still stores false in
                    // channel_b_normally_closed and channel_b_relay_internal, while its position,
                    // relay number and threshold can be NULL.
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

                    // enabled and internal are required bools, so a sensor saved without them is
                    // stored as disabled and not internal.
                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<bool>("Internal")
                        .HasColumnType("bool")
                        .HasColumnName("internal");

                    // location_number and location_type are plain nullable integers; no
                    // relationship ties them to tanks or any other table.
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

                    // Non-unique index on sensor_number, so the schema allows two sensors with the
                    // same number.
                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensors_sensor_number");

                    b.ToTable("sensors");
                });

            // Settings rows have a string key with group, sequence and description, and four typed
            // value columns. Key has no index and no unique constraint, so two settings with the
            // same key can coexist, and a lookup by key gets no index from this model.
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

                    // value_date_time is a datetime column mapped to DateTime?, unlike the
                    // long-valued Options.value_date_time.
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

            // Shifts rows hold paired initial_ and final_ values for level, volume, compensated
            // volume, weight, ullage, temperature and water, plus delivered volume totals.
            // initial_time and final_time are bigint.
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

                    // FinalDeliveryVolume and FinalDeliveryVolumeComp map to
                    // final_delivered_volume and final_delivered_volume_comp. These are the same
                    // column names Deliveries uses for differently named properties, so raw SQL
                    // has to go by the table to know which property a column belongs to.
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

                    // Two indexes on this table: one on id under the name idx_shifts_eltano, and
                    // one on tank_number. Neither is unique.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            // Spooler rows keep an email address, a subject, a TEXT body and a required method
            // code. body is declared TEXT rather than varchar(255).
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

                    // method is a required long, so a row saved without setting it stores 0.
                    b.Property<long>("Method")
                        .HasColumnType("INTEGER")
                        .HasColumnName("method");

                    b.Property<string>("Subject")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("subject");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    // valid is a required long declared bigint, not a bool. It holds a number, and
                    // 0 when unset.
                    b.Property<long>("Valid")
                        .HasColumnType("bigint")
                        .HasColumnName("valid");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            // Each detail row carries level and volume values in paired unit columns (level_mm
            // with level_import_unit, volume_lt with volume_import_unit), the differences diff_lt
            // and diff_import_unit, and average_calibration. straptable_id ties the row to a
            // straptables row through the relationship at the end of this method.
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

                    // StraptablesId is stored in straptable_id, so the property and column names
                    // differ. The relationship at the end refers to the property name.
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

                    // Non-unique index under the name idx_straptable_details, so many detail rows
                    // may share one straptable_id.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            // Straptables rows carry a filename, uploaded_on as an integer, level and volume unit
            // codes, and decimal_separator and field_separator held as integers rather than
            // characters. Details rows point here through straptable_id, and tanks through their
            // own straptable_id.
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

            // Tank alarm rows repeat the measurement columns and add ack_status and the required
            // probe_status_set and probe_status_clear, which store 0 when not set.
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

                    // tank_id is a plain nullable column. As on measurements, no relationship to
                    // tanks is configured.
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

                    // Three indexes on this table: one on id under the name
                    // idx_tank_alarms_eltano, one on measured_on and one on tank_number. None is
                    // unique.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_tank_alarms_eltano");

                    b.HasIndex("MeasuredOn")
                        .HasDatabaseName("idx_tank_alarms_measured_on");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tank_alarms_tank_number");

                    b.ToTable("tank_alarms");
                });

            // Tank groups hold only a number and a description. Tanks.tank_group stores a group
            // number by value, and no relationship joins the two tables.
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

            // Tank configuration: alarm levels, leak-test and calibration settings, losses and
            // delivery thresholds, manual density values, offsets, capacity figures and
            // descriptive fields. Only straptable_id is linked to another table, by the
            // relationship at the end of this method.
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

                    // alarm_h, alarm_hh, alarm_l, alarm_ll and alarm_water are independent
                    // nullable REAL columns. The model sets no ordering or range between them.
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

                    // auto_calibration_enabled, auto_leak_test_enabled and enabled are required
                    // bools, so a tank saved without them has all three false.
                    // use_calibrated_straptable is a nullable bool and may be NULL.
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

                    // This nullable straptable_id is the foreign key of the Straptable reference
                    // declared at the end. A tank with NULL here uses no straptable row.
                    b.Property<long?>("StraptableId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("straptable_id");

                    b.Property<string>("TankDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("tank_description");

                    // tank_group holds a group number by value; no relationship to tank_groups is
                    // configured.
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

                    // working_capacity maps to long?, while max_volume and max_level are REAL, so
                    // only whole numbers fit this property.
                    b.Property<long?>("WorkingCapacity")
                        .HasColumnType("INTEGER")
                        .HasColumnName("working_capacity");

                    b.HasKey("Id");

                    // Left unnamed, so EF names it IX_tanks_straptable_id after the column.
                    b.HasIndex("StraptableId");

                    // Non-unique index on tank_number, so the schema itself does not stop two
                    // tanks from sharing a number.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tanks_tank_number");

                    b.ToTable("tanks");
                });

            // Users rows hold username, password and token strings and two required admin flags,
            // which save false when unset. username has no index and no unique constraint, so the
            // schema allows duplicate usernames.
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
#pragma warning restore 612, 618
            // Relays gets two optional many-to-one links: to sensors through SensorsId, with the
            // Relays collection on Sensors, and to tanks through TanksId, with a Relays collection
            // on Tanks. The null navigation name means Relays has no reference property back to
            // either side. No OnDelete is set, so EF's default for optional relationships applies:
            // deleting a sensor or tank sets the foreign key to null on the relays the context is
            // tracking.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    // SensorsId is long?, so the link is optional. A relay whose sensors_id is
                    // NULL belongs to no sensor, which is the state Up leaves every existing row
                    // in.
                    b.HasOne("Maglink.Dbsch.Sensors", null)
                        .WithMany("Relays")
                        .HasForeignKey("SensorsId");

                    // Same shape as the sensor link. Sensors and Tanks both name their collection
                    // Relays, and each collection is resolved on its own principal type, so the
                    // names do not clash.
                    b.HasOne("Maglink.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            // Straptables owns a Details collection. StraptablesId (column straptable_id) is the
            // optional foreign key, and the detail side has no navigation back to its straptable.
            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            // Tanks has a Straptable reference navigation, but Straptables exposes no collection
            // of tanks, hence WithMany() with no argument. Several tanks may reference the same
            // straptable, and a tank with NULL straptable_id references none.
            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
        }
    }
}
