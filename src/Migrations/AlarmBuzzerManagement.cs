#pragma warning disable 1591

using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;


namespace Valdelio.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to DataContext, so the migrations tooling
    /// applies it only for that context. The Migration attribute's identifier is what EF Core
    /// writes into its applied-migrations table and sorts migrations by. Its leading digits decide
    /// whether this step runs before or after the others. Renaming it makes a database that already
    /// ran this step see it as pending, and Up would then insert a second AlarmDuration row.
    /// </summary>
    [DbContext(typeof(DataContext))]
    [Migration("20220302110853_AlarmBuzzerManagement")]
    public class AlarmBuzzerManagement : Migration
    {
        /// <summary>
        /// Adds the setting with one INSERT and no existence check. Running it against a table that
        /// already holds a System/AlarmDuration row leaves two rows with that pair, because the
        /// Settings entity below declares no unique index on group and key. The id column is left
        /// out of the statement so the database assigns it, matching ValueGeneratedOnAdd on
        /// Settings.Id. deleted_at is left out as well, so it stays NULL.
        /// </summary>
        protected override void Up(
            MigrationBuilder migrationBuilder)
        {
            // The column list and the VALUES list match up by position. created_at and updated_at
            // get the same fixed timestamp, sequence gets 0, group gets 'System', key gets
            // 'AlarmDuration', value_text gets empty text, value_int gets 255, value_real gets 0,
            // value_date_time gets a fixed timestamp with an explicit +00:00 offset, and
            // description gets empty text. The double quotes keep group, key and sequence read as
            // identifiers; GROUP is reserved in SQL. The trailing false is the suppressTransaction
            // argument, so the insert runs inside the migration's transaction instead of outside
            // it.
            migrationBuilder.Sql(@"INSERT INTO ""settings"" (created_at, updated_at, ""sequence"", ""group"", ""key"", value_text, value_int, value_real, value_date_time, description)
                    VALUES('2022-03-02 00:00:00', '2022-03-02 00:00:00', 0, 'System',  'AlarmDuration', '', 255, 0, '0001-01-01 00:00:00+00:00', '');", false);
        }

        /// <summary>
        /// Undoes Up by deletion rather than by restoring an earlier state. Every settings row
        /// whose group is System and whose key is AlarmDuration is removed, including one edited
        /// after Up ran and any duplicate of the pair. If no such row exists, the DELETE affects
        /// nothing and the downgrade still completes. Because value_int is not part of the WHERE
        /// clause, a row whose value was changed from 255 is deleted too.
        /// </summary>
        protected override void Down(
            MigrationBuilder migrationBuilder)
        {
            // This call passes no suppressTransaction argument, and that parameter defaults to
            // false. So, like the insert in Up, the DELETE runs inside the migration's
            // transaction. The identifiers are double-quoted for the same reason as in Up, since
            // group is a reserved word.
            migrationBuilder.Sql(@"DELETE FROM ""settings"" WHERE ""group"" = 'System' AND ""key"" = 'AlarmDuration';");
        }

        /// <summary>
        /// Describes the model as it stands after this migration; EF Core builds the migration's
        /// TargetModel from it. Entities are named by strings instead of typeof, so this code keeps
        /// compiling even if the Valdelio.Dbsch classes are renamed. Editing it changes what EF
        /// Core believes the schema is, not the schema itself. Property type arguments decide
        /// nullability: long?, double?, bool?, DateTime? and string properties become optional
        /// columns, while plain long, double and bool become required columns that save 0 or false
        /// when left unset.
        /// </summary>
        protected override void BuildTargetModel(
            ModelBuilder modelBuilder)
        {
            // Stores the EF Core product version as an annotation on the model. It describes the
            // model and creates or alters no column.
            modelBuilder
                .HasAnnotation(
                    "ProductVersion",
                    "3.1.4")
                ;

            // Maps the calibrations table. Id is a long key that the database generates on insert,
            // so a new entity should be added with Id left at 0; EF Core then omits Id from the
            // INSERT and reads the generated value back. Every other column is nullable, so a row
            // can be saved with only Id set. CalculatedOn, InitialTime and FinalTime are longs
            // declared as bigint, while the status and count columns are declared INTEGER. The
            // store type strings are passed to the database exactly as written.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Calibrations",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "CalculatedOn")
                        .HasColumnName(
                            "calculated_on")
                        .HasColumnType(
                            "bigint");
                    
                    // calibration_status is a nullable integer. The model gives no meaning to its
                    // values and places no range on them, so whatever long the code sets is what
                    // gets stored.
                    b.Property<long?>(
                            "CalibrationStatus")
                        .HasColumnName(
                            "calibration_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    // completed_percent is a nullable REAL. No range is enforced here, so values
                    // outside 0 to 100 are stored as given.
                    b.Property<double?>(
                            "CompletedPercent")
                        .HasColumnName(
                            "completed_percent")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<long?>(
                            "FinalTime")
                        .HasColumnName(
                            "final_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<long?>(
                            "InitialTime")
                        .HasColumnName(
                            "initial_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<long?>(
                            "NumberOfCompletedSegments")
                        .HasColumnName(
                            "number_of_completed_segments")
                        .HasColumnType(
                            "INTEGER");
                    
                    // StraptableId holds a straptable id in the straptable_id column, the same
                    // column name tanks uses. Unlike Tanks.StraptableId, this model declares no
                    // relationship on it. To EF Core it is an ordinary nullable integer, with no
                    // navigation to load and no index.
                    b.Property<long?>(
                            "StraptableId")
                        .HasColumnName(
                            "straptable_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // tank_number holds a tank number, not a declared reference to tanks.id; this
                    // model defines no relationship on it. Lookups by this column rely on the
                    // idx_calibrations_tank_number index declared below.
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    // This index on tank_number is named explicitly, so the database sees
                    // idx_calibrations_tank_number rather than a conventional EF Core name. It is
                    // not unique, so many calibration rows can share one tank number.
                    b.HasIndex(
                            "TankNumber")
                        .HasDatabaseName(
                            "idx_calibrations_tank_number");

                    b.ToTable(
                        "calibrations");
                });

            // Maps contacts, with name, email and phone stored as optional varchar(255) strings
            // plus the created, updated and deleted timestamps. Apart from the primary key, no
            // index is declared, so a lookup by email, name or phone cannot use an index in this
            // model.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Contacts",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    // The 255 in varchar(255) is only a store-type string here; no length is
                    // declared on the property itself. Whether a longer email is cut off or
                    // rejected depends on the database, not on this model.
                    b.Property<string>(
                            "Email")
                        .HasColumnName(
                            "email")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<string>(
                            "Name")
                        .HasColumnName(
                            "name")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<string>(
                            "Phone")
                        .HasColumnName(
                            "phone")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "contacts");
                });

            // Maps countries. Unlike most tables in this model, it has no created_at, updated_at
            // or deleted_at columns, and its two string columns are declared TEXT rather than
            // varchar(255). A unique index on country_code is the one uniqueness rule in this
            // model beyond the primary keys.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Countries",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "CountryCode")
                        .HasColumnName(
                            "country_code")
                        .HasColumnType(
                            "TEXT");
                    
                    b.Property<string>(
                            "CountryDesc")
                        .HasColumnName(
                            "country_desc")
                        .HasColumnType(
                            "TEXT");

                    b.HasKey(
                        "Id");

                    // The unique index makes the database reject a second row with a country_code
                    // already present. EF Core reports that as an exception from SaveChanges
                    // rather than saving a duplicate. No database name is given, so the index name
                    // comes from EF Core's naming convention and does not follow the idx_ pattern
                    // used elsewhere.
                    b.HasIndex(
                            "CountryCode")
                        .IsUnique();

                    b.ToTable(
                        "countries");
                });

            // Maps daily_reconciliations, keyed by a generated Id and looked up by tank_number
            // through idx_daily_reconciliations_tank_number. It holds opening and closing product
            // stock, density, temperature and water stock, plus movement columns such as
            // deliveries, sale, theft and evaporation. All of these are nullable REAL, so an
            // unknown figure is stored as NULL rather than 0. OpenTime and CloseTime are longs in
            // bigint columns, not datetime like created_at and updated_at.
            modelBuilder.Entity(
                "Valdelio.Dbsch.DailyReconciliations",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // bookstock is a nullable REAL. It is stored independently of the opening and
                    // closing columns, and the model does not derive it from them.
                    b.Property<double?>(
                            "Bookstock")
                        .HasColumnName(
                            "bookstock")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "CloseTime")
                        .HasColumnName(
                            "close_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "ClosingProductDensity")
                        .HasColumnName(
                            "closing_product_density")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ClosingProductStock")
                        .HasColumnName(
                            "closing_product_stock")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ClosingProductTemperature")
                        .HasColumnName(
                            "closing_product_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ClosingWaterStock")
                        .HasColumnName(
                            "closing_water_stock")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    // deliveries, sale, sale_compensated, test_vend, theft, evaporation,
                    // unaccounted and water are separate nullable REAL columns. The model imposes
                    // no arithmetic link between them and the opening or closing stock, so any
                    // balance between them must be kept by the code that writes the rows.
                    b.Property<double?>(
                            "Deliveries")
                        .HasColumnName(
                            "deliveries")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Evaporation")
                        .HasColumnName(
                            "evaporation")
                        .HasColumnType(
                            "REAL");
                    
                    // event_flag is a nullable integer whose bits or values the model does not
                    // define; it stores whatever long is set.
                    b.Property<long?>(
                            "EventFlag")
                        .HasColumnName(
                            "event_flag")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "OpenTime")
                        .HasColumnName(
                            "open_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "OpeningProductDensity")
                        .HasColumnName(
                            "opening_product_density")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "OpeningProductStock")
                        .HasColumnName(
                            "opening_product_stock")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "OpeningProductTemperature")
                        .HasColumnName(
                            "opening_product_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "OpeningWaterStock")
                        .HasColumnName(
                            "opening_water_stock")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Sale")
                        .HasColumnName(
                            "sale")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "SaleCompensated")
                        .HasColumnName(
                            "sale_compensated")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "Temperature")
                        .HasColumnName(
                            "temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "TestVend")
                        .HasColumnName(
                            "test_vend")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Theft")
                        .HasColumnName(
                            "theft")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Unaccounted")
                        .HasColumnName(
                            "unaccounted")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "Water")
                        .HasColumnName(
                            "water")
                        .HasColumnType(
                            "REAL");

                    b.HasKey(
                        "Id");

                    // Explicitly named non-unique index on tank_number, so one tank can have many
                    // daily reconciliation rows. Queries that filter by both tank and open_time or
                    // close_time can use this index for the tank part only, since no index on the
                    // time columns is declared.
                    b.HasIndex(
                            "TankNumber")
                        .HasDatabaseName(
                            "idx_daily_reconciliations_tank_number");

                    b.ToTable(
                        "daily_reconciliations");
                });

            // Maps deliveries. The initial_* and final_* column groups hold tank level, volume,
            // compensated volume, temperature, water and tank status at two points in time. The
            // Delivery* properties and Aborted are plain double and bool, so they are required
            // columns, and a new entity saves 0 or false for any of them left unset. Everything
            // else is nullable. InitialTime, FinalTime and EltanoOn are longs in bigint columns.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Deliveries",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // Aborted is a required bool here. Leakages declares its own aborted column as
                    // bool?, so code shared between the two tables must allow for NULL on that
                    // side only.
                    b.Property<bool>(
                            "Aborted")
                        .HasColumnName(
                            "aborted")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    // Property names and column names differ here. DeliveryDensity is stored in
                    // final_delivered_density, DeliveryNetVolume in final_delivered_volume_comp,
                    // DeliveryTemperature in final_delivered_temperature and DeliveryWeight in
                    // final_delivered_weight. Raw SQL and reports must use the column names.
                    // Renaming one of these properties leaves its column unchanged as long as
                    // HasColumnName stays.
                    b.Property<double>(
                            "DeliveryDensity")
                        .HasColumnName(
                            "final_delivered_density")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double>(
                            "DeliveryNetVolume")
                        .HasColumnName(
                            "final_delivered_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double>(
                            "DeliveryTemperature")
                        .HasColumnName(
                            "final_delivered_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double>(
                            "DeliveryWeight")
                        .HasColumnName(
                            "final_delivered_weight")
                        .HasColumnType(
                            "REAL");
                    
                    // EltanoOn is a nullable long in a bigint column. The same property name and
                    // store type appear on measurements, sales, sensor_alarms, shifts and
                    // tank_alarms.
                    b.Property<long?>(
                            "EltanoOn")
                        .HasColumnName(
                            "eltano_on")
                        .HasColumnType(
                            "bigint");
                    
                    // FinalDeliveredVolume is stored in final_delivered_volume and, unlike the
                    // required Delivery* doubles above, it is nullable. For an entity saved with
                    // nothing set, final_delivered_volume therefore holds NULL while
                    // final_delivered_volume_comp holds 0.
                    b.Property<double?>(
                            "FinalDeliveredVolume")
                        .HasColumnName(
                            "final_delivered_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductLevel")
                        .HasColumnName(
                            "final_product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductVolume")
                        .HasColumnName(
                            "final_product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductVolumeComp")
                        .HasColumnName(
                            "final_product_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    // final_tank_status and initial_tank_status are nullable integers. The model
                    // attaches no meaning to their values.
                    b.Property<long?>(
                            "FinalTankStatus")
                        .HasColumnName(
                            "final_tank_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "FinalTemperature")
                        .HasColumnName(
                            "final_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "FinalTime")
                        .HasColumnName(
                            "final_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "FinalWaterLevel")
                        .HasColumnName(
                            "final_water_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalWaterVolume")
                        .HasColumnName(
                            "final_water_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductLevel")
                        .HasColumnName(
                            "initial_product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductVolume")
                        .HasColumnName(
                            "initial_product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductVolumeComp")
                        .HasColumnName(
                            "initial_product_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "InitialTankStatus")
                        .HasColumnName(
                            "initial_tank_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "InitialTemperature")
                        .HasColumnName(
                            "initial_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "InitialTime")
                        .HasColumnName(
                            "initial_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "InitialWaterLevel")
                        .HasColumnName(
                            "initial_water_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialWaterVolume")
                        .HasColumnName(
                            "initial_water_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "Id")
                        .HasDatabaseName(
                            "idx_deliveries_eltano");

                    // Non-unique index on tank_number, so a tank may have any number of delivery
                    // rows and lookups by tank can use it. Its database name is given explicitly
                    // as idx_deliveries_tank_number.
                    b.HasIndex(
                            "TankNumber")
                        .HasDatabaseName(
                            "idx_deliveries_tank_number");

                    b.ToTable(
                        "deliveries");
                });

            // Maps detections, with device attributes such as capability, device, model, module,
            // module address, position and sub-position as nullable integers, plus serial, model
            // name and description as varchar(255) strings. Nothing is required except the
            // generated Id. The idx_detections_serial index on serial is not unique, so a lookup
            // by serial can return more than one row.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Detections",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "Capability")
                        .HasColumnName(
                            "capability")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<string>(
                            "Description")
                        .HasColumnName(
                            "description")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<long?>(
                            "Device")
                        .HasColumnName(
                            "device")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "Model")
                        .HasColumnName(
                            "model")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "ModelName")
                        .HasColumnName(
                            "model_name")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<long?>(
                            "Module")
                        .HasColumnName(
                            "module")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "ModuleAddress")
                        .HasColumnName(
                            "module_address")
                        .HasColumnType(
                            "INTEGER");
                    
                    // number_of_floats and probe_type are nullable integers and probe_length is a
                    // nullable REAL. The model sets no range on them, so, for example, a
                    // probe_length of 0 or a negative float count is stored as given.
                    b.Property<long?>(
                            "NumberOfFloats")
                        .HasColumnName(
                            "number_of_floats")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "Position")
                        .HasColumnName(
                            "position")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "ProbeLength")
                        .HasColumnName(
                            "probe_length")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "ProbeType")
                        .HasColumnName(
                            "probe_type")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "Serial")
                        .HasColumnName(
                            "serial")
                        .HasColumnType(
                            "varchar(255)");
                    
                    // software_version is stored as a single nullable integer, not a string, so
                    // any dotted or lettered version text must be reduced to a long before it can
                    // be saved here.
                    b.Property<long?>(
                            "SoftwareVersion")
                        .HasColumnName(
                            "software_version")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "SubPosition")
                        .HasColumnName(
                            "sub_position")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "Serial")
                        .HasDatabaseName(
                            "idx_detections_serial");

                    b.ToTable(
                        "detections");
                });

            // Maps file_records. DbRecordId, DbRecordType, FileRecordId and FileType are plain
            // longs and Updated is a plain bool, so every column is required and an unset one is
            // saved as 0 or false. Unlike most tables here, it has no created_at, updated_at or
            // deleted_at columns. The non-unique idx_file_records_file_record_id index lets
            // lookups by file_record_id use an index; it does not stop two rows sharing one value.
            modelBuilder.Entity(
                "Valdelio.Dbsch.FileRecords",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "DbRecordId")
                        .HasColumnName(
                            "db_record_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "DbRecordType")
                        .HasColumnName(
                            "db_record_type")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "FileRecordId")
                        .HasColumnName(
                            "file_record_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "FileType")
                        .HasColumnName(
                            "file_type")
                        .HasColumnType(
                            "INTEGER");
                    
                    // updated is a required bool with no database default in this model. A row
                    // inserted by code that never sets it is stored with false.
                    b.Property<bool>(
                            "Updated")
                        .HasColumnName(
                            "updated")
                        .HasColumnType(
                            "bool");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "FileRecordId")
                        .HasDatabaseName(
                            "idx_file_records_file_record_id");

                    b.ToTable(
                        "file_records");
                });

            // Maps hose_maps with pump_number, hose_number, tank_number_1 and tank_number_2,
            // offset_1 and offset_2, and blend_ratio, all nullable. Enabled is bool? here, so
            // unlike the required enabled columns on sensors and tanks it can be NULL, and readers
            // must handle NULL separately from false. No index beyond the key is declared, so
            // finding a row by pump and hose number cannot use an index in this model.
            modelBuilder.Entity(
                "Valdelio.Dbsch.HoseMaps",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "BlendRatio")
                        .HasColumnName(
                            "blend_ratio")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<bool?>(
                            "Enabled")
                        .HasColumnName(
                            "enabled")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "HoseNumber")
                        .HasColumnName(
                            "hose_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    // offset_1 and offset_2, like tank_number_1 and tank_number_2 below, form
                    // numbered pairs only by name. The model treats them as four independent
                    // nullable columns with no link between them.
                    b.Property<double?>(
                            "Offset1")
                        .HasColumnName(
                            "offset_1")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Offset2")
                        .HasColumnName(
                            "offset_2")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "PumpNumber")
                        .HasColumnName(
                            "pump_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "TankNumber1")
                        .HasColumnName(
                            "tank_number_1")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "TankNumber2")
                        .HasColumnName(
                            "tank_number_2")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "hose_maps");
                });

            // Maps hourly_reconciliations. For a tank number and time it holds volumes, density,
            // level, average temperature, sale figures and a set of *_variance columns, all
            // nullable REAL. Time is a long in a bigint column, while Duration is a long in an
            // INTEGER column. Lookups by tank use idx_hourly_reconciliations_tank_number; no index
            // on time is declared.
            modelBuilder.Entity(
                "Valdelio.Dbsch.HourlyReconciliations",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "AverageTemperature")
                        .HasColumnName(
                            "average_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "DeliveriesVariance")
                        .HasColumnName(
                            "deliveries_variance")
                        .HasColumnType(
                            "REAL");
                    
                    // duration is declared INTEGER while time is declared bigint, even though both
                    // are long on the C# side. The store type text is what the database receives.
                    b.Property<long?>(
                            "Duration")
                        .HasColumnName(
                            "duration")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "EvaporationVariance")
                        .HasColumnName(
                            "evaporation_variance")
                        .HasColumnType(
                            "REAL");
                    
                    // event_flag appears here and on daily_reconciliations with the same name and
                    // type. The model attaches no meaning to its values.
                    b.Property<long?>(
                            "EventFlag")
                        .HasColumnName(
                            "event_flag")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "GrossProductVolume")
                        .HasColumnName(
                            "gross_product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "NetProductVolume")
                        .HasColumnName(
                            "net_product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ProductDensity")
                        .HasColumnName(
                            "product_density")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ProductLevel")
                        .HasColumnName(
                            "product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Sale")
                        .HasColumnName(
                            "sale")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "SaleCompensated")
                        .HasColumnName(
                            "sale_compensated")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "TemperatureVariance")
                        .HasColumnName(
                            "temperature_variance")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "Time")
                        .HasColumnName(
                            "time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "UnaccountedVariance")
                        .HasColumnName(
                            "unaccounted_variance")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "WaterVariance")
                        .HasColumnName(
                            "water_variance")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "WaterVolume")
                        .HasColumnName(
                            "water_volume")
                        .HasColumnType(
                            "REAL");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "TankNumber")
                        .HasDatabaseName(
                            "idx_hourly_reconciliations_tank_number");

                    b.ToTable(
                        "hourly_reconciliations");
                });

            // Maps leakages. It holds initial and final product and water levels, volumes,
            // temperatures and tank status, a final leaked volume, an hourly_leakage figure, the
            // regression_m and regression_q columns, a leak threshold and a reason string.
            // Aborted, Passed and Valid are bool? here, so each can be stored as NULL. Two
            // non-unique indexes are declared, one on id and one on tank_number.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Leakages",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // This aborted column is nullable, unlike deliveries.aborted. A leakage row
                    // can therefore hold true, false or NULL, and code comparing it with false
                    // will not match NULL rows.
                    b.Property<bool?>(
                            "Aborted")
                        .HasColumnName(
                            "aborted")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "FinalLeakedVolume")
                        .HasColumnName(
                            "final_leaked_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductLevel")
                        .HasColumnName(
                            "final_product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductVolume")
                        .HasColumnName(
                            "final_product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductVolumeComp")
                        .HasColumnName(
                            "final_product_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "FinalTankStatus")
                        .HasColumnName(
                            "final_tank_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "FinalTemperature")
                        .HasColumnName(
                            "final_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "FinalTime")
                        .HasColumnName(
                            "final_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "FinalWaterLevel")
                        .HasColumnName(
                            "final_water_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalWaterVolume")
                        .HasColumnName(
                            "final_water_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "HourlyLeakage")
                        .HasColumnName(
                            "hourly_leakage")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductLevel")
                        .HasColumnName(
                            "initial_product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductVolume")
                        .HasColumnName(
                            "initial_product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductVolumeComp")
                        .HasColumnName(
                            "initial_product_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "InitialTankStatus")
                        .HasColumnName(
                            "initial_tank_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "InitialTemperature")
                        .HasColumnName(
                            "initial_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "InitialTime")
                        .HasColumnName(
                            "initial_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "InitialWaterLevel")
                        .HasColumnName(
                            "initial_water_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialWaterVolume")
                        .HasColumnName(
                            "initial_water_volume")
                        .HasColumnType(
                            "REAL");
                    
                    // leak_threshold is a nullable integer, while the threshold columns on tanks
                    // are REAL. A fractional threshold must be turned into a whole long before it
                    // can be stored here.
                    b.Property<long?>(
                            "LeakThreshold")
                        .HasColumnName(
                            "leak_threshold")
                        .HasColumnType(
                            "INTEGER");
                    
                    // passed and valid are separate nullable bools, so a row can be, for example,
                    // passed = true with valid = NULL. The model does not tie them to each other
                    // or to aborted.
                    b.Property<bool?>(
                            "Passed")
                        .HasColumnName(
                            "passed")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<string>(
                            "Reason")
                        .HasColumnName(
                            "reason")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<double?>(
                            "RegressionM")
                        .HasColumnName(
                            "regression_m")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "RegressionQ")
                        .HasColumnName(
                            "regression_q")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<bool?>(
                            "Valid")
                        .HasColumnName(
                            "valid")
                        .HasColumnType(
                            "bool");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "Id")
                        .HasDatabaseName(
                            "idx_leakages_id");

                    // Non-unique index on tank_number, named idx_leakages_tank_number, so a tank
                    // may have many leakage rows and lookups by tank can use it.
                    b.HasIndex(
                            "TankNumber")
                        .HasDatabaseName(
                            "idx_leakages_tank_number");

                    b.ToTable(
                        "leakages");
                });

            // Maps measurements. For each row it stores product and water level and volume,
            // compensated product volume, temperature and density with their _comp counterparts,
            // density_level and probe_status, all nullable. Both tank_id and tank_number are
            // present as plain nullable integers. MeasuredOn and EltanoOn are longs in bigint
            // columns rather than datetime. The only extra index is the non-unique
            // idx_measurements_measured_on on measured_on.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Measurements",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "Density")
                        .HasColumnName(
                            "density")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DensityComp")
                        .HasColumnName(
                            "density_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DensityLevel")
                        .HasColumnName(
                            "density_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "EltanoOn")
                        .HasColumnName(
                            "eltano_on")
                        .HasColumnType(
                            "bigint");
                    
                    // measured_on is the indexed column of this table, so range filters and
                    // ordering by it can use idx_measurements_measured_on. A filter on tank_number
                    // or tank_id alone has no index declared here.
                    b.Property<long?>(
                            "MeasuredOn")
                        .HasColumnName(
                            "measured_on")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<long?>(
                            "ProbeStatus")
                        .HasColumnName(
                            "probe_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "ProductLevel")
                        .HasColumnName(
                            "product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ProductVolume")
                        .HasColumnName(
                            "product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ProductVolumeComp")
                        .HasColumnName(
                            "product_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    // tank_id is a plain nullable long. This model declares no relationship from
                    // it to tanks, so EF Core neither loads a tank through it nor treats it as a
                    // foreign key.
                    b.Property<long?>(
                            "TankId")
                        .HasColumnName(
                            "tank_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "Temperature")
                        .HasColumnName(
                            "temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "TemperatureComp")
                        .HasColumnName(
                            "temperature_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "WaterLevel")
                        .HasColumnName(
                            "water_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "WaterVolume")
                        .HasColumnName(
                            "water_volume")
                        .HasColumnType(
                            "REAL");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "MeasuredOn")
                        .HasDatabaseName(
                            "idx_measurements_measured_on");

                    b.ToTable(
                        "measurements");
                });

            // Maps notifications. Email, Print and Sms are plain bools, so they are required
            // columns and any left unset is saved as false. Key is a nullable long with no index
            // declared, so a lookup by key cannot use an index in this model. Name is an optional
            // varchar(255).
            modelBuilder.Entity(
                "Valdelio.Dbsch.Notifications",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    // Here email is a required bool, while contacts.email is an optional string.
                    // The two columns share a name but hold different kinds of values.
                    b.Property<bool>(
                            "Email")
                        .HasColumnName(
                            "email")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "Key")
                        .HasColumnName(
                            "key")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "Name")
                        .HasColumnName(
                            "name")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<bool>(
                            "Print")
                        .HasColumnName(
                            "print")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<bool>(
                            "Sms")
                        .HasColumnName(
                            "sms")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "notifications");
                });

            // Maps notifications_contacts, the one table in this model without an Id column. Its
            // key is the pair NotificationId and ContactId, neither generated, so both must be set
            // before an entity is added. A notification can pair with many contacts and a contact
            // with many notifications, but any one pair is stored once; adding it again is
            // rejected. No relationship to notifications or contacts is declared here.
            modelBuilder.Entity(
                "Valdelio.Dbsch.NotificationsContacts",
                b =>
                {
                    b.Property<long>(
                            "NotificationId")
                        .HasColumnName(
                            "notification_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "ContactId")
                        .HasColumnName(
                            "contact_id")
                        .HasColumnType(
                            "INTEGER");

                    // The key's column order is notification_id first and then contact_id. That
                    // order decides which column leads the primary key's index in the database.
                    b.HasKey(
                        "NotificationId",
                        "ContactId");

                    b.ToTable(
                        "notifications_contacts");
                });

            // Maps options. It shares the group, description and
            // value_text/value_int/value_real/value_date_time layout of settings and adds json,
            // order, on_sensor and on_tank. ValueDateTime here is a long in an INTEGER column,
            // whereas settings stores value_date_time as a DateTime in a datetime column, so a
            // value moved between the two tables needs converting.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Options",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<string>(
                            "Description")
                        .HasColumnName(
                            "description")
                        .HasColumnType(
                            "varchar(255)");
                    
                    // group is a reserved word in SQL, as the quoting in Up shows. EF Core quotes
                    // identifiers in the SQL it generates, but hand-written SQL against this
                    // column must quote it too.
                    b.Property<string>(
                            "Group")
                        .HasColumnName(
                            "group")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<string>(
                            "Json")
                        .HasColumnName(
                            "json")
                        .HasColumnType(
                            "varchar(255)");
                    
                    // OnSensor and OnTank are required bools with ValueGeneratedOnAdd and a
                    // database default of false. When the property is false, the CLR default, EF
                    // Core leaves the column out of the INSERT and the database supplies false;
                    // when it is true, EF Core sends true. Either way the stored value matches the
                    // property. A hand-written INSERT may omit these columns and still get false.
                    b.Property<bool>(
                            "OnSensor")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "on_sensor")
                        .HasColumnType(
                            "bool")
                        .HasDefaultValue(
                            false);
                    
                    b.Property<bool>(
                            "OnTank")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "on_tank")
                        .HasColumnType(
                            "bool")
                        .HasDefaultValue(
                            false);
                    
                    // order is also an SQL reserved word, so hand-written queries must quote it
                    // just like "group" in Up. It is a nullable integer, so rows with no order
                    // value hold NULL, and where they sort depends on the database.
                    b.Property<long?>(
                            "Order")
                        .HasColumnName(
                            "order")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    // value_date_time here stores a long in an INTEGER column. Code reading it
                    // must convert that number itself; the settings column of the same name
                    // returns a DateTime instead.
                    b.Property<long?>(
                            "ValueDateTime")
                        .HasColumnName(
                            "value_date_time")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "ValueInt")
                        .HasColumnName(
                            "value_int")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "ValueReal")
                        .HasColumnName(
                            "value_real")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<string>(
                            "ValueText")
                        .HasColumnName(
                            "value_text")
                        .HasColumnType(
                            "varchar(255)");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "options");
                });

            // Maps product_types with name, key, coeff_comp and a further integer code column, all
            // optional, and no timestamp columns. idx_product_types_key indexes key without
            // uniqueness, so a lookup by key can return more than one row.
            modelBuilder.Entity(
                "Valdelio.Dbsch.ProductTypes",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // coeff_comp is a nullable REAL. The model gives it no range or default, so a
                    // product type saved without it holds NULL rather than a neutral factor.
                    b.Property<double?>(
                            "CoeffComp")
                        .HasColumnName(
                            "coeff_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "GilbarcoCode")
                        .HasColumnName(
                            "gilbarco_code")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "Key")
                        .HasColumnName(
                            "key")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "Name")
                        .HasColumnName(
                            "name")
                        .HasColumnType(
                            "varchar(255)");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "Key")
                        .HasDatabaseName(
                            "idx_product_types_key");

                    b.ToTable(
                        "product_types");
                });

            // Maps relays. Internal is a required bool, and relay_number and trigger_status are
            // optional integers. SensorsId and TanksId are the foreign key properties of the two
            // relationships declared near the end of BuildTargetModel. TanksId is stored in a
            // column named tank_id, while SensorsId is stored in sensors_id, so the property and
            // column names do not follow the same pattern.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Relays",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<bool>(
                            "Internal")
                        .HasColumnName(
                            "internal")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "RelayNumber")
                        .HasColumnName(
                            "relay_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "SensorsId")
                        .HasColumnName(
                            "sensors_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // The property is TanksId but the column is tank_id. Raw SQL must use tank_id,
                    // and the unnamed index on TanksId below is built on that column.
                    b.Property<long?>(
                            "TanksId")
                        .HasColumnName(
                            "tank_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "TriggerStatus")
                        .HasColumnName(
                            "trigger_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    // These two indexes get no database name, so EF Core's naming convention
                    // supplies one instead of the idx_ pattern used elsewhere. They cover the
                    // foreign key columns of the Sensors and Tanks relationships declared below.
                    b.HasIndex(
                        "SensorsId");

                    b.HasIndex(
                        "TanksId");

                    b.ToTable(
                        "relays");
                });

            // Maps sales. Complete is a required bool. The B and C pairs of delay, errors_flags
            // and time columns, together with fueling_position, meter_id, event_id,
            // cumulative_volume and transaction_volume, are nullable. TimeB, TimeC and EltanoOn
            // are longs in bigint columns, while DelayB and DelayC are longs in INTEGER columns.
            // Two non-unique indexes are declared, on fueling_position and on id.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Sales",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // complete is required, so a sale row saved without setting it is stored with
                    // false. No database default is declared for it.
                    b.Property<bool>(
                            "Complete")
                        .HasColumnName(
                            "complete")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "CumulativeVolume")
                        .HasColumnName(
                            "cumulative_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "DelayB")
                        .HasColumnName(
                            "delay_b")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "DelayC")
                        .HasColumnName(
                            "delay_c")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<long?>(
                            "ErrorsFlagsB")
                        .HasColumnName(
                            "errors_flags_b")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "ErrorsFlagsC")
                        .HasColumnName(
                            "errors_flags_c")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "EventId")
                        .HasColumnName(
                            "event_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "EltanoOn")
                        .HasColumnName(
                            "eltano_on")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<long?>(
                            "FuelingPosition")
                        .HasColumnName(
                            "fueling_position")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "MeterId")
                        .HasColumnName(
                            "meter_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "TimeB")
                        .HasColumnName(
                            "time_b")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<long?>(
                            "TimeC")
                        .HasColumnName(
                            "time_c")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "TransactionVolume")
                        .HasColumnName(
                            "transaction_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    // idx_sales_open indexes fueling_position alone and is not unique. A query
                    // filtering on both fueling_position and complete can use it for
                    // fueling_position only and must check complete on the rows it finds.
                    b.HasIndex(
                            "FuelingPosition")
                        .HasDatabaseName(
                            "idx_sales_open");

                    b.HasIndex(
                            "Id")
                        .HasDatabaseName(
                            "idx_sales_eltano");

                    b.ToTable(
                        "sales");
                });

            // Maps scheduled_tests. Apart from the id and timestamp columns, its columns keep
            // PascalCase names: DeviceType, Number, Param1 to Param4, Time and Type. Hand-written
            // SQL must use these exact spellings and, where the database compares unquoted names
            // case-insensitively or folds them, double quotes. DeviceType, Number, Time and Type
            // are required longs, so an unset one saves as 0, while the four Param columns are
            // nullable REAL.
            modelBuilder.Entity(
                "Valdelio.Dbsch.ScheduledTests",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<long>(
                            "DeviceType")
                        .HasColumnName(
                            "DeviceType")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "Number")
                        .HasColumnName(
                            "Number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "Param1")
                        .HasColumnName(
                            "Param1")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Param2")
                        .HasColumnName(
                            "Param2")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Param3")
                        .HasColumnName(
                            "Param3")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "Param4")
                        .HasColumnName(
                            "Param4")
                        .HasColumnType(
                            "REAL");
                    
                    // Time here is a required long declared INTEGER, whereas
                    // hourly_reconciliations.time is nullable and declared bigint. A scheduled
                    // test saved without a time is stored with 0, not NULL.
                    b.Property<long>(
                            "Time")
                        .HasColumnName(
                            "Time")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "Type")
                        .HasColumnName(
                            "Type")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "scheduled_tests");
                });

            // Maps sensor_alarms. It stores sensor number, sensor status and sensor value at
            // measured_on, together with ack_status, product level and water level.
            // SensorStatusSet and SensorStatusClear are plain longs, so both are required and
            // saved as 0 when unset, while SensorStatus itself is nullable. Non-unique indexes on
            // id, measured_on and sensor_number let lookups by time or by sensor use an index.
            modelBuilder.Entity(
                "Valdelio.Dbsch.SensorAlarms",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "AckStatus")
                        .HasColumnName(
                            "ack_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<long?>(
                            "EltanoOn")
                        .HasColumnName(
                            "eltano_on")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<long?>(
                            "MeasuredOn")
                        .HasColumnName(
                            "measured_on")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "ProductLevel")
                        .HasColumnName(
                            "product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "SensorNumber")
                        .HasColumnName(
                            "sensor_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "SensorStatus")
                        .HasColumnName(
                            "sensor_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    // sensor_status_clear and sensor_status_set cannot be NULL, unlike
                    // sensor_status. A row written without them therefore records 0 in both, and
                    // readers cannot tell an unset value from a stored 0.
                    b.Property<long>(
                            "SensorStatusClear")
                        .HasColumnName(
                            "sensor_status_clear")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "SensorStatusSet")
                        .HasColumnName(
                            "sensor_status_set")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "SensorValue")
                        .HasColumnName(
                            "sensor_value")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "WaterLevel")
                        .HasColumnName(
                            "water_level")
                        .HasColumnType(
                            "REAL");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "Id")
                        .HasDatabaseName(
                            "idx_sensor_alarms_eltano");

                    b.HasIndex(
                            "MeasuredOn")
                        .HasDatabaseName(
                            "idx_sensor_alarms_measured_on");

                    // Non-unique index on sensor_number, so a sensor can have many alarm rows and
                    // lookups for one sensor's alarms can use it.
                    b.HasIndex(
                            "SensorNumber")
                        .HasDatabaseName(
                            "idx_sensor_alarms_sensor_number");

                    b.ToTable(
                        "sensor_alarms");
                });

            // Maps sensors. Channels A and B each have normally_closed and relay_internal as
            // required bools plus an optional position, relay_number and threshold. Enabled and
            // Internal are required bools too, so a sensor saved without them stores false.
            // Sensors is the principal of the relays relationship declared below: its Relays
            // collection holds relay rows whose sensors_id equals the sensor's id.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Sensors",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // The channel A and channel B columns mirror each other one for one. A change
                    // made to one channel's columns in the model without the matching change to
                    // the other leaves the two channels with different shapes.
                    b.Property<bool>(
                            "ChannelANormallyClosed")
                        .HasColumnName(
                            "channel_a_normally_closed")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "ChannelAPosition")
                        .HasColumnName(
                            "channel_a_position")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<bool>(
                            "ChannelARelayInternal")
                        .HasColumnName(
                            "channel_a_relay_internal")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "ChannelARelayNumber")
                        .HasColumnName(
                            "channel_a_relay_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    // channel_a_threshold and channel_b_threshold are nullable REAL values with no
                    // range set in the model, so a channel can be stored with no threshold at all.
                    b.Property<double?>(
                            "ChannelAThreshold")
                        .HasColumnName(
                            "channel_a_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<bool>(
                            "ChannelBNormallyClosed")
                        .HasColumnName(
                            "channel_b_normally_closed")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "ChannelBPosition")
                        .HasColumnName(
                            "channel_b_position")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<bool>(
                            "ChannelBRelayInternal")
                        .HasColumnName(
                            "channel_b_relay_internal")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "ChannelBRelayNumber")
                        .HasColumnName(
                            "channel_b_relay_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "ChannelBThreshold")
                        .HasColumnName(
                            "channel_b_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<bool>(
                            "Enabled")
                        .HasColumnName(
                            "enabled")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<bool>(
                            "Internal")
                        .HasColumnName(
                            "internal")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "LocationNumber")
                        .HasColumnName(
                            "location_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "LocationType")
                        .HasColumnName(
                            "location_type")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "ModelDescription")
                        .HasColumnName(
                            "model_description")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<string>(
                            "SensorDescription")
                        .HasColumnName(
                            "sensor_description")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<long?>(
                            "SensorNumber")
                        .HasColumnName(
                            "sensor_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "SensorType")
                        .HasColumnName(
                            "sensor_type")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "Serial")
                        .HasColumnName(
                            "serial")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    // Non-unique index on sensor_number, so a lookup by sensor number can return
                    // more than one sensor row.
                    b.HasIndex(
                            "SensorNumber")
                        .HasDatabaseName(
                            "idx_sensors_sensor_number");

                    b.ToTable(
                        "sensors");
                });

            // Maps settings, the table that Up inserts into and Down deletes from. A setting is
            // found by its group and key strings and holds its value in value_text, value_int,
            // value_real and value_date_time. Up fills all four for AlarmDuration, with 255 in
            // value_int. No index is declared on group or key, so the Down DELETE and lookups by
            // key cannot use one, and nothing in this model makes a group and key pair unique.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Settings",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<string>(
                            "Description")
                        .HasColumnName(
                            "description")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<string>(
                            "Group")
                        .HasColumnName(
                            "group")
                        .HasColumnType(
                            "varchar(255)");
                    
                    // key, together with group, is how Up and Down find the AlarmDuration row. key
                    // is double-quoted in that SQL, and hand-written SQL should quote it the same
                    // way.
                    b.Property<string>(
                            "Key")
                        .HasColumnName(
                            "key")
                        .HasColumnType(
                            "varchar(255)");
                    
                    // sequence is a nullable integer; Up stores 0 for AlarmDuration. The model
                    // gives it no default, so rows inserted through EF Core without a value get
                    // NULL.
                    b.Property<long?>(
                            "Sequence")
                        .HasColumnName(
                            "sequence")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    // value_date_time is a nullable DateTime in a datetime column. Up writes it as
                    // a text literal with an explicit +00:00 offset, so reading that row back
                    // relies on the provider parsing the text into a DateTime.
                    b.Property<DateTime?>(
                            "ValueDateTime")
                        .HasColumnName(
                            "value_date_time")
                        .HasColumnType(
                            "datetime");
                    
                    // For AlarmDuration this column holds 255. It is nullable, so readers of other
                    // settings must handle NULL when a setting's value lives in a different
                    // value_* column.
                    b.Property<long?>(
                            "ValueInt")
                        .HasColumnName(
                            "value_int")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "ValueReal")
                        .HasColumnName(
                            "value_real")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<string>(
                            "ValueText")
                        .HasColumnName(
                            "value_text")
                        .HasColumnType(
                            "varchar(255)");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "settings");
                });

            // Maps shifts. For a tank number, it holds initial and final product level, volume,
            // compensated volume, weight, temperature, ullage, water level and water volume, plus
            // final delivered volume figures, all nullable. InitialTime, FinalTime and EltanoOn
            // are longs in bigint columns. Two non-unique indexes are declared, on id and on
            // tank_number.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Shifts",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<long?>(
                            "EltanoOn")
                        .HasColumnName(
                            "eltano_on")
                        .HasColumnType(
                            "bigint");
                    
                    // FinalDeliveryVolume is stored in final_delivered_volume and
                    // FinalDeliveryVolumeComp in final_delivered_volume_comp. These are the same
                    // column names deliveries uses for FinalDeliveredVolume and DeliveryNetVolume,
                    // so a text search for one spelling misses the other.
                    b.Property<double?>(
                            "FinalDeliveryVolume")
                        .HasColumnName(
                            "final_delivered_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalDeliveryVolumeComp")
                        .HasColumnName(
                            "final_delivered_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductLevel")
                        .HasColumnName(
                            "final_product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductVolume")
                        .HasColumnName(
                            "final_product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductVolumeComp")
                        .HasColumnName(
                            "final_product_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalProductWeight")
                        .HasColumnName(
                            "final_product_weight")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalTemperature")
                        .HasColumnName(
                            "final_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "FinalTime")
                        .HasColumnName(
                            "final_time")
                        .HasColumnType(
                            "bigint");
                    
                    // final_ullage and initial_ullage are stored values, not computed from level
                    // or volume by the model. They can disagree with those columns if the writer
                    // sets them inconsistently.
                    b.Property<double?>(
                            "FinalUllage")
                        .HasColumnName(
                            "final_ullage")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalWaterLevel")
                        .HasColumnName(
                            "final_water_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "FinalWaterVolume")
                        .HasColumnName(
                            "final_water_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductLevel")
                        .HasColumnName(
                            "initial_product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductVolume")
                        .HasColumnName(
                            "initial_product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductVolumeComp")
                        .HasColumnName(
                            "initial_product_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialProductWeight")
                        .HasColumnName(
                            "initial_product_weight")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialTemperature")
                        .HasColumnName(
                            "initial_temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "InitialTime")
                        .HasColumnName(
                            "initial_time")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<double?>(
                            "InitialUllage")
                        .HasColumnName(
                            "initial_ullage")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialWaterLevel")
                        .HasColumnName(
                            "initial_water_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "InitialWaterVolume")
                        .HasColumnName(
                            "initial_water_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "Id")
                        .HasDatabaseName(
                            "idx_shifts_eltano");

                    // Non-unique index on tank_number, named idx_shifts_tank_number, so a tank can
                    // have many shift rows and lookups by tank can use it.
                    b.HasIndex(
                            "TankNumber")
                        .HasDatabaseName(
                            "idx_shifts_tank_number");

                    b.ToTable(
                        "shifts");
                });

            // Maps spoolers, with subject and email as varchar(255) and body as TEXT. Method is a
            // required long in an INTEGER column and Valid is a required long in a bigint column,
            // and both save as 0 when unset. Body is the one column in this table not declared as
            // varchar(255). No index beyond the key is declared.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Spoolers",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "Body")
                        .HasColumnName(
                            "body")
                        .HasColumnType(
                            "TEXT");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<string>(
                            "Email")
                        .HasColumnName(
                            "email")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<long>(
                            "Method")
                        .HasColumnName(
                            "method")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "Subject")
                        .HasColumnName(
                            "subject")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    // valid is a long, not a bool, and it is required. It can hold any integer,
                    // and an unset value is stored as 0.
                    b.Property<long>(
                            "Valid")
                        .HasColumnName(
                            "valid")
                        .HasColumnType(
                            "bigint");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "spoolers");
                });

            // Maps straptable_details, with level, volume and diff values stored in two forms
            // each: level_mm and level_import_unit, volume_lt and volume_import_unit, diff_lt and
            // diff_import_unit. It also holds average_calibration. Each row belongs to a
            // straptable through StraptablesId, stored in straptable_id, which is the foreign key
            // of the Straptables.Details relationship declared below. All value columns are
            // nullable.
            modelBuilder.Entity(
                "Valdelio.Dbsch.StraptableDetails",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "AverageCalibration")
                        .HasColumnName(
                            "average_calibration")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "DiffImportUnit")
                        .HasColumnName(
                            "diff_import_unit")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DiffLt")
                        .HasColumnName(
                            "diff_lt")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "LevelImportUnit")
                        .HasColumnName(
                            "level_import_unit")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "LevelMm")
                        .HasColumnName(
                            "level_mm")
                        .HasColumnType(
                            "REAL");
                    
                    // The property is StraptablesId but the column is straptable_id, the same
                    // column name tanks and calibrations use for their own straptable ids.
                    b.Property<long?>(
                            "StraptablesId")
                        .HasColumnName(
                            "straptable_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "VolumeImportUnit")
                        .HasColumnName(
                            "volume_import_unit")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "VolumeLt")
                        .HasColumnName(
                            "volume_lt")
                        .HasColumnType(
                            "REAL");

                    b.HasKey(
                        "Id");

                    // idx_straptable_details indexes straptable_id, so loading one straptable's
                    // Details can find its rows through the index. It is not unique, because one
                    // straptable has many detail rows.
                    b.HasIndex(
                            "StraptablesId")
                        .HasDatabaseName(
                            "idx_straptable_details");

                    b.ToTable(
                        "straptable_details");
                });

            // Maps straptables with filename, uploaded_on, level_unit, volume_unit and the two
            // separator columns, all optional. DecimalSeparator and FieldSeparator are stored as
            // integers, not characters. Straptables is the principal of two relationships declared
            // below. Detail rows point to it through straptable_details.straptable_id and appear
            // in its Details collection. Tanks point to it through tanks.straptable_id with no
            // collection on this side.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Straptables",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<long?>(
                            "DecimalSeparator")
                        .HasColumnName(
                            "decimal_separator")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<long?>(
                            "FieldSeparator")
                        .HasColumnName(
                            "field_separator")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "Filename")
                        .HasColumnName(
                            "filename")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<long?>(
                            "LevelUnit")
                        .HasColumnName(
                            "level_unit")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    // uploaded_on is a long in an INTEGER column, while the measurement time
                    // columns elsewhere are declared bigint. Both read back as long in C#.
                    b.Property<long?>(
                            "UploadedOn")
                        .HasColumnName(
                            "uploaded_on")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "VolumeUnit")
                        .HasColumnName(
                            "volume_unit")
                        .HasColumnType(
                            "INTEGER");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "straptables");
                });

            // Maps tank_alarms, which has the same level, volume, temperature and density column
            // names as measurements, plus ack_status and the ProbeStatusSet and ProbeStatusClear
            // columns. Those two are required longs saved as 0 when unset, while probe_status
            // itself is nullable. Non-unique indexes on id, measured_on and tank_number are
            // declared, and tank_id is a plain nullable integer with no relationship.
            modelBuilder.Entity(
                "Valdelio.Dbsch.TankAlarms",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "AckStatus")
                        .HasColumnName(
                            "ack_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "Density")
                        .HasColumnName(
                            "density")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DensityComp")
                        .HasColumnName(
                            "density_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DensityLevel")
                        .HasColumnName(
                            "density_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "EltanoOn")
                        .HasColumnName(
                            "eltano_on")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<long?>(
                            "MeasuredOn")
                        .HasColumnName(
                            "measured_on")
                        .HasColumnType(
                            "bigint");
                    
                    b.Property<long?>(
                            "ProbeStatus")
                        .HasColumnName(
                            "probe_status")
                        .HasColumnType(
                            "INTEGER");
                    
                    // probe_status_clear and probe_status_set are required. An alarm row written
                    // without them stores 0, which cannot be told apart from a deliberate 0.
                    b.Property<long>(
                            "ProbeStatusClear")
                        .HasColumnName(
                            "probe_status_clear")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long>(
                            "ProbeStatusSet")
                        .HasColumnName(
                            "probe_status_set")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "ProductLevel")
                        .HasColumnName(
                            "product_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ProductVolume")
                        .HasColumnName(
                            "product_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "ProductVolumeComp")
                        .HasColumnName(
                            "product_volume_comp")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "TankId")
                        .HasColumnName(
                            "tank_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "Temperature")
                        .HasColumnName(
                            "temperature")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "TemperatureComp")
                        .HasColumnName(
                            "temperature_comp")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "WaterLevel")
                        .HasColumnName(
                            "water_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "WaterVolume")
                        .HasColumnName(
                            "water_volume")
                        .HasColumnType(
                            "REAL");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                            "Id")
                        .HasDatabaseName(
                            "idx_tank_alarms_eltano");

                    b.HasIndex(
                            "MeasuredOn")
                        .HasDatabaseName(
                            "idx_tank_alarms_measured_on");

                    // Non-unique index on tank_number, so one tank can have many alarm rows and
                    // lookups of one tank's alarms can use it.
                    b.HasIndex(
                            "TankNumber")
                        .HasDatabaseName(
                            "idx_tank_alarms_tank_number");

                    b.ToTable(
                        "tank_alarms");
                });

            // Maps tank_groups with an optional group_number and group_description plus timestamp
            // columns. No index beyond the key is declared, and no relationship in this model
            // refers to this table.
            modelBuilder.Entity(
                "Valdelio.Dbsch.TankGroups",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<string>(
                            "GroupDescription")
                        .HasColumnName(
                            "group_description")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<long?>(
                            "GroupNumber")
                        .HasColumnName(
                            "group_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "tank_groups");
                });

            // Maps tanks, the widest table here. It holds alarm levels, delivery_* settings, loss
            // and leak thresholds, auto leak test and calibration settings, offsets, capacity and
            // descriptive fields. Enabled, AutoCalibrationEnabled and AutoLeakTestEnabled are
            // required bools, so a tank saved without them stores false, while
            // UseCalibratedStraptable is bool? and can be NULL. Tanks is the principal of the
            // relays relationship through TanksId and the dependent of a straptable through
            // StraptableId.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Tanks",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "AefT1Inner")
                        .HasColumnName(
                            "aef_t1_inner")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "AefT1Outer")
                        .HasColumnName(
                            "aef_t1_outer")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "AefT2Inner")
                        .HasColumnName(
                            "aef_t2_inner")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "AefT2Outer")
                        .HasColumnName(
                            "aef_t2_outer")
                        .HasColumnType(
                            "REAL");
                    
                    // alarm_h, alarm_hh, alarm_l, alarm_ll and alarm_water are separate nullable
                    // REAL columns. The model does not enforce any ordering between them, such as
                    // the hh value being above the h value, so any such rule must be checked by
                    // the code that saves a tank.
                    b.Property<double?>(
                            "AlarmH")
                        .HasColumnName(
                            "alarm_h")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "AlarmHh")
                        .HasColumnName(
                            "alarm_hh")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "AlarmL")
                        .HasColumnName(
                            "alarm_l")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "AlarmLl")
                        .HasColumnName(
                            "alarm_ll")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "AlarmWater")
                        .HasColumnName(
                            "alarm_water")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<bool>(
                            "AutoCalibrationEnabled")
                        .HasColumnName(
                            "auto_calibration_enabled")
                        .HasColumnType(
                            "bool");
                    
                    // The auto leak test duration, repetition, volume percent and warning period
                    // are nullable integers. A tank can therefore have auto_leak_test_enabled set
                    // to true while these hold NULL.
                    b.Property<long?>(
                            "AutoLeakTestDuration")
                        .HasColumnName(
                            "auto_leak_test_duration")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<bool>(
                            "AutoLeakTestEnabled")
                        .HasColumnName(
                            "auto_leak_test_enabled")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "AutoLeakTestRepetition")
                        .HasColumnName(
                            "auto_leak_test_repetition")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "AutoLeakTestVolumePercent")
                        .HasColumnName(
                            "auto_leak_test_volume_percent")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "AutoLeakTestWarningPeriod")
                        .HasColumnName(
                            "auto_leak_test_warning_period")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "CreatedAt")
                        .HasColumnName(
                            "created_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "CustomTankLeakRate")
                        .HasColumnName(
                            "custom_tank_leak_rate")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<DateTime?>(
                            "DeletedAt")
                        .HasColumnName(
                            "deleted_at")
                        .HasColumnType(
                            "datetime");
                    
                    b.Property<double?>(
                            "DeliveryEnding")
                        .HasColumnName(
                            "delivery_ending")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DeliveryStarting")
                        .HasColumnName(
                            "delivery_starting")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DeliveryThreshold")
                        .HasColumnName(
                            "delivery_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DensityCompManual")
                        .HasColumnName(
                            "density_comp_manual")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "DensityManual")
                        .HasColumnName(
                            "density_manual")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<bool>(
                            "Enabled")
                        .HasColumnName(
                            "enabled")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<double?>(
                            "EvaporationFactor")
                        .HasColumnName(
                            "evaporation_factor")
                        .HasColumnType(
                            "REAL");
                    
                    // high_calibration_segment, low_calibration_segment,
                    // number_of_calibration_segments and the two calibration cycle counts are
                    // nullable integers with no range or ordering enforced by the model.
                    b.Property<long?>(
                            "HighCalibrationSegment")
                        .HasColumnName(
                            "high_calibration_segment")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "LossesAlarmThreshold")
                        .HasColumnName(
                            "losses_alarm_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "LossesAverageTime")
                        .HasColumnName(
                            "losses_average_time")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "LossesWarningThreshold")
                        .HasColumnName(
                            "losses_warning_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "LowCalibrationSegment")
                        .HasColumnName(
                            "low_calibration_segment")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "MaxCalibrationCycles")
                        .HasColumnName(
                            "max_calibration_cycles")
                        .HasColumnType(
                            "INTEGER");
                    
                    // max_level and max_volume are REAL, while working_capacity below is an
                    // INTEGER. A fractional working capacity must be rounded or truncated to a
                    // long before it can be stored.
                    b.Property<double?>(
                            "MaxLevel")
                        .HasColumnName(
                            "max_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "MaxVolume")
                        .HasColumnName(
                            "max_volume")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "NumberOfCalibrationSegments")
                        .HasColumnName(
                            "number_of_calibration_segments")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "OffsetProduct")
                        .HasColumnName(
                            "offset_product")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "OffsetWater")
                        .HasColumnName(
                            "offset_water")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "ProbeType")
                        .HasColumnName(
                            "probe_type")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "ProductFamily")
                        .HasColumnName(
                            "product_family")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "RequiredCalibrationCycles")
                        .HasColumnName(
                            "required_calibration_cycles")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "Serial")
                        .HasColumnName(
                            "serial")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<long?>(
                            "StableDeliveryTime")
                        .HasColumnName(
                            "stable_delivery_time")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "StaticLeakageThreshold")
                        .HasColumnName(
                            "static_leakage_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    // straptable_id is both indexed, by the unnamed index declared below, and the
                    // foreign key of the Straptable relationship at the end of the model. Being
                    // nullable, it lets a tank exist without a straptable.
                    b.Property<long?>(
                            "StraptableId")
                        .HasColumnName(
                            "straptable_id")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<string>(
                            "TankDescription")
                        .HasColumnName(
                            "tank_description")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<long?>(
                            "TankGroup")
                        .HasColumnName(
                            "tank_group")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<long?>(
                            "TankNumber")
                        .HasColumnName(
                            "tank_number")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "TestVendThreshold")
                        .HasColumnName(
                            "test_vend_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "TheftThreshold")
                        .HasColumnName(
                            "theft_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "UnaccountedDailyAlarmThreshold")
                        .HasColumnName(
                            "unaccounted_daily_alarm_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<double?>(
                            "UnexpectedSaleThreshold")
                        .HasColumnName(
                            "unexpected_sale_threshold")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "UnstableDeliveryTime")
                        .HasColumnName(
                            "unstable_delivery_time")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<DateTime?>(
                            "UpdatedAt")
                        .HasColumnName(
                            "updated_at")
                        .HasColumnType(
                            "datetime");
                    
                    // use_calibrated_straptable is nullable. A tank row can hold true, false or
                    // NULL, and only explicit true or false values are told apart by a plain bool
                    // comparison.
                    b.Property<bool?>(
                            "UseCalibratedStraptable")
                        .HasColumnName(
                            "use_calibrated_straptable")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<long?>(
                            "VaporRecoveryType")
                        .HasColumnName(
                            "vapor_recovery_type")
                        .HasColumnType(
                            "INTEGER");
                    
                    b.Property<double?>(
                            "WaterMinFloatLevel")
                        .HasColumnName(
                            "water_min_float_level")
                        .HasColumnType(
                            "REAL");
                    
                    b.Property<long?>(
                            "WorkingCapacity")
                        .HasColumnName(
                            "working_capacity")
                        .HasColumnType(
                            "INTEGER");

                    b.HasKey(
                        "Id");

                    b.HasIndex(
                        "StraptableId");

                    // idx_tanks_tank_number is not unique, so as far as the database is concerned
                    // two tank rows may share one tank number.
                    b.HasIndex(
                            "TankNumber")
                        .HasDatabaseName(
                            "idx_tanks_tank_number");

                    b.ToTable(
                        "tanks");
                });

            // Maps users, with username, password and token as optional varchar(255) strings and
            // IsAdmin and IsSuperAdmin as required bools that save as false when unset. Unlike
            // most tables here, it has no created_at, updated_at or deleted_at columns. No index
            // beyond the key is declared, so a lookup by username cannot use one in this model.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Users",
                b =>
                {
                    b.Property<long>(
                            "Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName(
                            "id")
                        .HasColumnType(
                            "INTEGER");
                    
                    // is_admin and is_super_admin are independent required bools. The model does
                    // not require one to imply the other, so any combination of the two can be
                    // stored.
                    b.Property<bool>(
                            "IsAdmin")
                        .HasColumnName(
                            "is_admin")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<bool>(
                            "IsSuperAdmin")
                        .HasColumnName(
                            "is_super_admin")
                        .HasColumnType(
                            "bool");
                    
                    b.Property<string>(
                            "Password")
                        .HasColumnName(
                            "password")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<string>(
                            "Token")
                        .HasColumnName(
                            "token")
                        .HasColumnType(
                            "varchar(255)");
                    
                    b.Property<string>(
                            "Username")
                        .HasColumnName(
                            "username")
                        .HasColumnType(
                            "varchar(255)");

                    b.HasKey(
                        "Id");

                    b.ToTable(
                        "users");
                });

            // Calling Entity again with an existing type name adds to the Relays entity declared
            // above rather than defining a second one. HasOne with a null navigation name means a
            // relay has no navigation property to its sensor or tank, only the SensorsId and
            // TanksId values. The other side of each link gets a Relays collection, one on Sensors
            // and one on Tanks.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Relays",
                b =>
                {
                    // SensorsId is a long?, so this relationship is optional and a relay may exist
                    // with no sensor. No OnDelete is given, so EF Core's default delete behaviour
                    // for optional relationships applies.
                    b.HasOne(
                            "Valdelio.Dbsch.Sensors",
                            null)
                        .WithMany(
                            "Relays")
                        .HasForeignKey(
                            "SensorsId");

                    // This link mirrors the sensor one: TanksId, stored in tank_id, is the foreign
                    // key, and Tanks gets the Relays collection. A relay's sensor link and tank
                    // link are independent, so a relay may have both, either or neither.
                    b.HasOne(
                            "Valdelio.Dbsch.Tanks",
                            null)
                        .WithMany(
                            "Relays")
                        .HasForeignKey(
                            "TanksId");
                });

            // Links each detail row to its straptable. StraptablesId is the foreign key and
            // Straptables gets a Details collection, while a detail row has no navigation back.
            // The key is a long?, so the model allows a detail row with no straptable.
            modelBuilder.Entity(
                "Valdelio.Dbsch.StraptableDetails",
                b =>
                {
                    b.HasOne(
                            "Valdelio.Dbsch.Straptables",
                            null)
                        .WithMany(
                            "Details")
                        .HasForeignKey(
                            "StraptablesId");
                });

            // Here the navigation sits on the dependent side: a tank has a Straptable reference
            // property, and WithMany with no argument gives Straptables no collection of tanks.
            // Several tanks can therefore share one straptable, and because StraptableId is a
            // long? a tank can have none. The unnamed index on StraptableId declared earlier
            // covers this foreign key.
            modelBuilder.Entity(
                "Valdelio.Dbsch.Tanks",
                b =>
                {
                    b.HasOne(
                            "Valdelio.Dbsch.Straptables",
                            "Straptable")
                        .WithMany()
                        .HasForeignKey(
                            "StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
