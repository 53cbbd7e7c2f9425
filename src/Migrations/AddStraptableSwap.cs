/*
 * Defines one EF Core migration for DataContext. Up adds a nullable boolean
 * use_calibrated_straptable column to the tanks table, and Down drops it again. BuildTargetModel
 * records the whole model as it stands after the migration. It names each entity by a type-name
 * string, maps each property to an explicit column name and store type, and declares keys, indexes
 * and, at the end, three relationships. Up and Down carry the actual schema change, and the target
 * model must agree with them: the column Up adds shows up again as UseCalibratedStraptable in the
 * Tanks block. Because the snapshot is built only from strings, it does not follow later edits to
 * the entity classes.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Valdelio.Migrations
{
    /// <summary>
    /// Ties the migration to DataContext, so the migrations tooling only lists and applies it for
    /// that context. Together with the Migration attribute and its ID string, this is how EF Core
    /// finds the class by reflection and places it among the other migrations. Once the migration
    /// is applied, that ID is recorded in the history table. Renaming the ID would make an already
    /// migrated database treat this migration as not yet applied.
    /// </summary>
    [DbContext(typeof(DataContext))]
    [Migration("20201016132501_AddStraptableSwap")]
    public class AddStraptableSwap : Migration
    {
        /// <summary>
        /// Moves the schema forward by one step, and it adds exactly one column. EF Core calls it
        /// when a database is updated to this migration or a later one and the ID is not yet in the
        /// history table. The operations are only queued on migrationBuilder; the provider turns
        /// them into SQL afterwards.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable and no default value is given, so every existing tanks row
            // gets NULL here rather than false. Code that reads UseCalibratedStraptable has to
            // treat NULL as a third state. The store type "bool" and the nullability match the
            // property declared later in the Tanks block of the target model.
            migrationBuilder.AddColumn<bool>(
                name: "use_calibrated_straptable",
                table: "tanks",
                type: "bool",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up. EF Core runs it when the database is moved back to a migration earlier than
        /// this one, and it then removes the history entry.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values already stored in use_calibrated_straptable;
            // applying Up again restores the column only, filled with NULL.
            migrationBuilder.DropColumn(
                name: "use_calibrated_straptable",
                table: "tanks");
        }

        /// <summary>
        /// Describes the complete model after this migration, rather than only the change. Each
        /// entity is configured with a lambda over its builder b: its properties with column names
        /// and store types, then its key, its indexes and its table name. The relationship blocks
        /// come last, after every entity they refer to has been declared.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records which EF Core tooling produced this snapshot. It is metadata only and
            // creates no table, column or index.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            // Calibrations entity. Apart from the key, every column is nullable, so a row can
            // exist with only its generated id. The times here use bigint while the bookkeeping
            // timestamps use datetime.
            modelBuilder.Entity("Maglink.Dbsch.Calibrations", b =>
                {
                    // Each keyed entity starts with the same Id pattern: a long property mapped to
                    // the id column. ValueGeneratedOnAdd means the database assigns the value when
                    // a row is inserted, so new rows are saved without setting Id and EF reads the
                    // generated value back.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // CalculatedOn is a nullable long stored as bigint, not a DateTime. Any
                    // conversion to a point in time happens outside this mapping, and so does the
                    // unit that conversion assumes.
                    b.Property<long?>("CalculatedOn")
                        .HasColumnName("calculated_on")
                        .HasColumnType("bigint");

                    b.Property<long?>("CalibrationStatus")
                        .HasColumnName("calibration_status")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("CompletedPercent")
                        .HasColumnName("completed_percent")
                        .HasColumnType("REAL");

                    // CreatedAt, UpdatedAt and DeletedAt appear on most entities as nullable
                    // DateTime columns of type datetime. Nothing in this model sets them; whatever
                    // fills them has to do it on save.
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

                    // NumberOfCompletedSegments and CompletedPercent are stored side by side with
                    // no constraint tying them together. The model allows either one to be NULL or
                    // to disagree with the other.
                    b.Property<long?>("NumberOfCompletedSegments")
                        .HasColumnName("number_of_completed_segments")
                        .HasColumnType("INTEGER");

                    // StraptableId here is a plain nullable column. Unlike Tanks.StraptableId, no
                    // relationship to straptables is declared for it in this model, so the
                    // database enforces no link.
                    b.Property<long?>("StraptableId")
                        .HasColumnName("straptable_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // A single-column primary key on Id. Lookups by key and the relationships at
                    // the end of the method rely on it.
                    b.HasKey("Id");

                    // The index is not unique, so many calibration rows per tank_number are
                    // allowed. It only speeds up filtering or ordering by that column, and rows
                    // with a NULL tank_number are permitted.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_calibrations_tank_number");

                    // Sets the table name explicitly, so the table stays calibrations whatever the
                    // entity or DbSet is called.
                    b.ToTable("calibrations");
                });

            // Contacts entity: name, email and phone stored as optional strings, plus the three
            // timestamps. Its rows are linked to notifications through the notifications_contacts
            // table.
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

                    // String properties are not marked required, so these columns accept NULL. The
                    // varchar(255) text is handed to the provider as the store type; EF adds no
                    // length check of its own in this mapping.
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

                    // Indexes deleted_at so that queries filtering on that column, such as a test
                    // for NULL, can use an index instead of scanning the whole table.
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_contacts_deleted_at");

                    b.ToTable("contacts");
                });

            // Countries has no timestamp columns, which sets it apart from most entities here.
            // Each row is an id, a code and a description.
            modelBuilder.Entity("Maglink.Dbsch.Countries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // CountryCode and CountryDesc use TEXT rather than varchar(255), unlike most
                    // string columns in this model.
                    b.Property<string>("CountryCode")
                        .HasColumnName("country_code")
                        .HasColumnType("TEXT");

                    b.Property<string>("CountryDesc")
                        .HasColumnName("country_desc")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // A unique index with no explicit name, so EF derives its name by convention.
                    // Inserting a second row with a country_code already present fails at the
                    // database.
                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            // DailyReconciliations entity: one row per tank and period, holding opening and
            // closing readings plus the movements between them (deliveries, sales, evaporation,
            // theft, test vend, unaccounted). Every value column is nullable, so a partly filled
            // row can be saved.
            modelBuilder.Entity("Maglink.Dbsch.DailyReconciliations", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Bookstock and the movement figures are nullable doubles stored as REAL. Any
                    // arithmetic over them has to handle NULL members before combining them.
                    b.Property<double?>("Bookstock")
                        .HasColumnName("bookstock")
                        .HasColumnType("REAL");

                    // CloseTime and OpenTime are longs stored as bigint and bound the period.
                    // Nothing in the mapping requires OpenTime to be less than CloseTime.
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

                    // EventFlag is a nullable long. Its meaning as a value or a bit set comes from
                    // the code that writes it, not from this mapping.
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

                    // TankNumber holds the tank's number rather than a foreign key to tanks.id,
                    // and no relationship is declared for it. A row can name a tank_number that no
                    // tank has.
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

                    // A non-unique index on tank_number, named explicitly. Per-tank queries on
                    // this table use it.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_daily_reconciliations_tank_number");

                    b.ToTable("daily_reconciliations");
                });

            // Deliveries entity: the readings at the start and end of a delivery, the final
            // delivered figures and an aborted flag. Unlike most of the tables, several of its
            // columns are declared NOT NULL.
            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Aborted is a non-nullable bool, so the column is NOT NULL. A row always
                    // carries true or false, and a row created from the entity class without
                    // setting it saves false.
                    b.Property<bool>("Aborted")
                        .HasColumnName("aborted")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("datetime");

                    // Here the property name and the column name differ: DeliveryDensity maps to
                    // final_delivered_density, and DeliveryNetVolume just below maps to
                    // final_delivered_volume_comp. Raw SQL has to use the column names, while LINQ
                    // uses the property names.
                    b.Property<double>("DeliveryDensity")
                        .HasColumnName("final_delivered_density")
                        .HasColumnType("REAL");

                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnName("final_delivered_volume_comp")
                        .HasColumnType("REAL");

                    // DeliveryTemperature and DeliveryWeight are non-nullable doubles, so their
                    // columns are NOT NULL. A delivery row can't be saved with these values
                    // missing; a value that is never set saves as 0.
                    b.Property<double>("DeliveryTemperature")
                        .HasColumnName("final_delivered_temperature")
                        .HasColumnType("REAL");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnName("final_delivered_weight")
                        .HasColumnType("REAL");

                    // EltanoOn is a bigint marker that appears on several tables. It is indexed
                    // only indirectly, through the idx_*_eltano indexes, which are built on Id.
                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    // FinalDeliveredVolume maps to final_delivered_volume and is nullable, whereas
                    // DeliveryNetVolume above is required. A row can therefore have a net figure
                    // with no gross figure.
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

                    // The tank status at the start and end is stored as a nullable integer code.
                    // Its values are interpreted elsewhere.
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

                    // Each Initial* column has a Final* counterpart (level, volume, compensated
                    // volume, temperature, water level and volume, status, time), so the change
                    // over a delivery is the final value minus the initial one. Every member of
                    // these pairs is nullable.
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

                    // Indexes deleted_at for filters on that column. It is one of the three
                    // explicitly named indexes on this table.
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_deliveries_deleted_at");

                    // This index is on the Id column under a eltano name. Any query that
                    // filters on eltano_on gets no help from it.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    // Indexes tank_number so that per-tank delivery queries avoid a full scan. The
                    // index is not unique.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    // The table is named deliveries, the same word as the Deliveries movement
                    // column in daily_reconciliations; the two are not linked by any declared key.
                    b.ToTable("deliveries");
                });

            // FileRecords entity: each row pairs a database record (id and type) with a file
            // record (id and type) and carries an Updated flag. It has no timestamps and no
            // secondary index.
            modelBuilder.Entity("Maglink.Dbsch.FileRecords", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // All four id and type columns are non-nullable longs and therefore NOT NULL.
                    // The model declares no foreign keys for them, so the database does not check
                    // what they point to.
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

                    // Updated is a required bool. A row created without setting it saves false.
                    b.Property<bool>("Updated")
                        .HasColumnName("updated")
                        .HasColumnType("bool");

                    b.HasKey("Id");

                    b.ToTable("file_records");
                });

            // HoseMaps entity: maps a pump and hose to up to two tank numbers, with a blend ratio
            // and two offsets. No index covers pump, hose or tank numbers, so lookups on them scan
            // the table.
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

                    // Enabled is a nullable bool here, so rows can hold NULL, while the Enabled
                    // columns of sensors and tanks are NOT NULL.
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

                    // TankNumber1 and TankNumber2 are separate nullable columns and neither is a
                    // declared foreign key. The model does not require the two to differ or to
                    // refer to existing tanks.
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

            // HourlyReconciliations entity: per-tank hourly figures, with volumes, density and
            // level plus a variance column for each movement kind. It is indexed only on
            // tank_number.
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

                    // Duration is stored as INTEGER, while Time below is bigint. Both are nullable
                    // longs, and their units are not fixed by this mapping.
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

                    // Time is a bigint column. It is not indexed, so queries by time on this table
                    // rely on the tank_number index or on a scan.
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

                    // The index on tank_number is not unique, so every hourly row of a tank shares
                    // one key value in it.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_hourly_reconciliations_tank_number");

                    b.ToTable("hourly_reconciliations");
                });

            // Leakages entity: the readings at the start and end of a leak test, regression
            // coefficients, a threshold, and passed, valid and aborted flags. Every column except
            // Id is nullable.
            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Aborted is a nullable bool here, unlike the NOT NULL aborted column in
                    // deliveries, so a leak test row may leave it NULL.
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

                    // LeakThreshold is a long stored as INTEGER, while the other measured
                    // quantities in this entity are REAL. Fractional thresholds cannot be stored
                    // here.
                    b.Property<long?>("LeakThreshold")
                        .HasColumnName("leak_threshold")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("Passed")
                        .HasColumnName("passed")
                        .HasColumnType("bool");

                    // Reason is free text limited only by its varchar(255) store type, and it is
                    // nullable.
                    b.Property<string>("Reason")
                        .HasColumnName("reason")
                        .HasColumnType("varchar(255)");

                    // RegressionM and RegressionQ hold the two coefficients of the fitted line as
                    // REAL; both are nullable.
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

                    // Passed and Valid are independent nullable bools, so the model allows any mix
                    // of true, false and NULL between them.
                    b.Property<bool?>("Valid")
                        .HasColumnName("valid")
                        .HasColumnType("bool");

                    b.HasKey("Id");

                    // Two separately named indexes, one on deleted_at and one on tank_number. A
                    // query filtering on both can only use one index per table access, depending
                    // on the database's planner.
                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_leakages_deleted_at");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            // Measurements entity: one probe reading per row, with product and water levels and
            // volumes, temperature and density, each with compensated variants where present. It
            // has three named indexes.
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

                    // EltanoOn is stored as bigint and is not covered by any index on this table.
                    b.Property<long?>("EltanoOn")
                        .HasColumnName("eltano_on")
                        .HasColumnType("bigint");

                    // MeasuredOn is a bigint time value. No index is built on it, so range queries
                    // over measurement times have no index support.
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

                    // Both TankId and TankNumber are kept. Neither one is a declared foreign key,
                    // so nothing in the database keeps them consistent with a tanks row or with
                    // each other.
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

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_measurements_deleted_at");

                    // This index is built on Id, the key column, under an eltano name, the same
                    // pattern as on deliveries.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_measurements_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_measurements_tank_number");

                    b.ToTable("measurements");
                });

            // Notifications entity: a named entry with required Email, Print and Sms flags and a
            // numeric Key. It is linked to contacts through notifications_contacts.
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

                    // Email here is a NOT NULL bool, not an address; contact addresses live in the
                    // contacts table. Print and Sms are likewise required, so a new row defaults
                    // all three to false unless they are set.
                    b.Property<bool>("Email")
                        .HasColumnName("email")
                        .HasColumnType("bool");

                    // Key is a nullable long, and it has no index or unique constraint on this
                    // table.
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

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_notifications_deleted_at");

                    b.ToTable("notifications");
                });

            // NotificationsContacts entity: a join table holding only the two ids. It has no Id
            // column and no generated value.
            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    // Both ids are non-nullable longs, so every row names one notification and one
                    // contact. No foreign keys are declared for them, so the database does not
                    // require those rows to exist.
                    b.Property<long>("NotificationId")
                        .HasColumnName("notification_id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ContactId")
                        .HasColumnName("contact_id")
                        .HasColumnType("INTEGER");

                    // A composite primary key on NotificationId then ContactId, so the same pair
                    // can be stored only once. Inserting a duplicate pair fails with a key
                    // violation.
                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

            // Options entity: a grouped, ordered entry with a description, a JSON string and typed
            // value slots (datetime, int, real, text). The model does not enforce which slot is
            // filled.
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

                    // The group and order columns share their names with SQL keywords. EF quotes
                    // identifiers in the SQL it generates, but hand-written SQL must quote them
                    // too.
                    b.Property<string>("Group")
                        .HasColumnName("group")
                        .HasColumnType("varchar(255)");

                    // Json is stored as varchar(255), the same as the other strings here. Nothing
                    // in the mapping checks that the text is valid JSON.
                    b.Property<string>("Json")
                        .HasColumnName("json")
                        .HasColumnType("varchar(255)");

                    b.Property<long?>("Order")
                        .HasColumnName("order")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // ValueDateTime is a long stored as INTEGER in options, whereas the
                    // value_date_time column of the same name in settings is a DateTime stored as
                    // datetime. Shared code has to convert between the two forms.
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

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_options_deleted_at");

                    b.ToTable("options");
                });

            // ProductTypes entity: an id, a numeric key, a name, a compensation coefficient and a
            // further integer code. It has no timestamp columns.
            modelBuilder.Entity("Maglink.Dbsch.ProductTypes", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // CoeffComp is a nullable REAL. Any computation that uses it has to cope with
                    // NULL.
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

                    // Indexes key by name but not as unique, so several product types may share
                    // one key.
                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

            // Relays entity: a relay number, an internal flag, a trigger status and an optional
            // owning tank. Its TanksId property backs the relationship declared at the end of the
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

                    // Internal is a required bool, NOT NULL in the table, and saves false unless
                    // it is set.
                    b.Property<bool>("Internal")
                        .HasColumnName("internal")
                        .HasColumnType("bool");

                    b.Property<long?>("RelayNumber")
                        .HasColumnName("relay_number")
                        .HasColumnType("INTEGER");

                    // The property TanksId maps to the column tank_id. Code refers to it as
                    // TanksId, while SQL sees tank_id. It is nullable, so a relay need not belong
                    // to any tank.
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

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_relays_deleted_at");

                    // This index on TanksId has no explicit name, so EF derives one by convention.
                    // It supports the foreign key to tanks declared later.
                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            // Sales entity: one fueling transaction per row, with a required complete flag,
            // volumes, meter and event ids, and paired B and C timings, delays and error flags.
            modelBuilder.Entity("Maglink.Dbsch.Sales", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Complete is NOT NULL. A row created without setting it saves as not
                    // complete.
                    b.Property<bool>("Complete")
                        .HasColumnName("complete")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    b.Property<double?>("CumulativeVolume")
                        .HasColumnName("cumulative_volume")
                        .HasColumnType("REAL");

                    // The B and C suffixes pair up: DelayB with DelayC, ErrorsFlagsB with
                    // ErrorsFlagsC and TimeB with TimeC, and each is independently nullable.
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

                    // EltanoOn follows the same bigint, unindexed pattern as on the other tables
                    // that carry it.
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

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_sales_deleted_at");

                    // The index named idx_sales_open is built on fueling_position, not on the
                    // complete flag, so filtering on complete alone gets no help from it.
                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    // Another eltano-named index whose single column is Id.
                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            // SensorAlarms entity: a sensor alarm event with the sensor number, status, value,
            // levels, timing and an acknowledgement status. Its status set and clear masks are
            // required columns.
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

                    // SensorStatusClear and SensorStatusSet are non-nullable longs, so every row
                    // must carry both. Unset values save as 0, while SensorStatus above is
                    // nullable.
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

                    // A non-unique index on sensor_number, so per-sensor alarm queries avoid a
                    // full scan.
                    b.HasIndex("SensorNumber")
                        .HasDatabaseName("idx_sensor_alarms_sensor_number");

                    b.ToTable("sensor_alarms");
                });

            // Sensors entity: sensor configuration. Two channels, A and B, each carry a position,
            // a threshold, a relay number and two flags, alongside location, type, description and
            // serial fields. No secondary index is declared.
            modelBuilder.Entity("Maglink.Dbsch.Sensors", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // The per-channel bool flags (normally closed, relay internal) are
                    // non-nullable and therefore NOT NULL. Their numeric partners (position, relay
                    // number, threshold) are nullable.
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

                    // Enabled and Internal are required bools, unlike the nullable enabled column
                    // in hose_maps.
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

                    // SensorNumber is not indexed or unique on this table, although sensor_alarms
                    // indexes the column of the same name.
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

                    b.ToTable("sensors");
                });

            // Settings entity: like options, with typed value slots. It adds a string Key and a
            // Sequence and has no Order or Json column.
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

                    // Key is a varchar(255) string and has no index or unique constraint, so
                    // duplicate keys can be stored.
                    b.Property<string>("Key")
                        .HasColumnName("key")
                        .HasColumnType("varchar(255)");

                    // Sequence is a nullable long. Nothing in the model orders rows by it by
                    // default.
                    b.Property<long?>("Sequence")
                        .HasColumnName("sequence")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // ValueDateTime here is a true datetime column, unlike the INTEGER column of
                    // the same name in options.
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

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_settings_deleted_at");

                    b.ToTable("settings");
                });

            // Shifts entity: the readings at the start and end of a shift per tank, including
            // ullage and weight, plus the delivered volumes. Indexed on Id and tank_number.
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
                    // FinalDeliveryVolumeComp to final_delivered_volume_comp. These are the same
                    // column names deliveries uses, but under different property names.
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

                    // FinalUllage and InitialUllage appear only on this table. Like the other
                    // readings, both are nullable REAL values.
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

                    // A non-unique index on tank_number, so each tank can have many shift rows.
                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            // Spoolers entity: queued messages holding a subject, a body, an email and required
            // method and valid values. It has no secondary index.
            modelBuilder.Entity("Maglink.Dbsch.Spoolers", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // Body is TEXT, not varchar(255), so this string column is not given the
                    // 255-character store type used elsewhere.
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

                    // Method is a NOT NULL long. Its values are interpreted by whatever reads the
                    // spooler rows.
                    b.Property<long>("Method")
                        .HasColumnName("method")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Subject")
                        .HasColumnName("subject")
                        .HasColumnType("varchar(255)");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    // Valid here is a required long stored as bigint, not a bool as in leakages. A
                    // row created without setting it saves 0.
                    b.Property<long>("Valid")
                        .HasColumnName("valid")
                        .HasColumnType("bigint");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            // StraptableDetails entity: the rows of a strap table, each giving a level and a
            // volume both in imported units and in mm or litres, plus differences and an average
            // calibration value.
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

                    // Each quantity comes as a pair, one in the imported unit and one in a fixed
                    // unit (mm or litres). The mapping stores both and performs no conversion
                    // between them.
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

                    // The property StraptablesId maps to straptable_id and is the foreign key of
                    // the Details relationship declared at the end. Being nullable, it allows
                    // detail rows that belong to no straptable.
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

                    // Indexes straptable_id under an explicit name, so loading all details of one
                    // straptable avoids a full scan.
                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            // Straptables entity: metadata for an imported table, with a filename, the upload
            // time, separator codes and unit codes. Its rows are reached from straptable_details
            // and from tanks.
            modelBuilder.Entity("Maglink.Dbsch.Straptables", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

                    // The decimal and field separators are stored as INTEGER codes, not as
                    // characters. Turning a code into a character happens outside this mapping.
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

                    // UploadedOn is a long stored as INTEGER, unlike the datetime bookkeeping
                    // columns on the same table.
                    b.Property<long?>("UploadedOn")
                        .HasColumnName("uploaded_on")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("VolumeUnit")
                        .HasColumnName("volume_unit")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("straptables");
                });

            // TankAlarms entity: a tank alarm event holding a full probe reading, an
            // acknowledgement status and required probe status set and clear masks. Indexed on
            // deleted_at, Id and tank_number.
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

                    // ProbeStatusClear and ProbeStatusSet are non-nullable longs and NOT NULL.
                    // Unset values save as 0, while ProbeStatus above stays nullable.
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

                    // As in measurements, TankId and TankNumber are both stored and neither one is
                    // a declared foreign key.
                    b.Property<long?>("TankId")
                        .HasColumnName("tank_id")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("TankNumber")
                        .HasColumnName("tank_number")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("Temperature")
                        .HasColumnName("temperature")
                        .HasColumnType("REAL");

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

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_tank_alarms_deleted_at");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_tank_alarms_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tank_alarms_tank_number");

                    b.ToTable("tank_alarms");
                });

            // TankGroups entity: a group number and description with timestamps. Indexed only on
            // deleted_at.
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

                    // GroupNumber is not unique, and tanks.tank_group is not declared as a foreign
                    // key to it.
                    b.Property<long?>("GroupNumber")
                        .HasColumnName("group_number")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("datetime");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_tank_groups_deleted_at");

                    b.ToTable("tank_groups");
                });

            // Tanks entity: configuration for each tank. It holds alarm levels, delivery and loss
            // thresholds, calibration settings, offsets, capacities and the link to a straptable,
            // plus the column added by this migration.
            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // The four Aef columns are separate nullable REAL values for the T1 and T2
                    // inner and outer variants.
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

                    // The alarm levels H, HH, L, LL and Water are independent nullable REAL
                    // columns. The model does not enforce any ordering between them.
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

                    // AutoCalibrationEnabled and Enabled, a little further down, are NOT NULL
                    // bools, so they save false unless they are set.
                    b.Property<bool>("AutoCalibrationEnabled")
                        .HasColumnName("auto_calibration_enabled")
                        .HasColumnType("bool");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("datetime");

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

                    // LowCalibrationSegment, HighCalibrationSegment and
                    // NumberOfCalibrationSegments are independent nullable integers. The model
                    // does not require low to be at most high, or both to fall within the segment
                    // count.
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

                    // StraptableId is the foreign key of the Straptable navigation declared at the
                    // end. It is nullable, so a tank can exist without a straptable.
                    b.Property<long?>("StraptableId")
                        .HasColumnName("straptable_id")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TankDescription")
                        .HasColumnName("tank_description")
                        .HasColumnType("varchar(255)");

                    // TankGroup holds a group number as a plain long. No relationship to
                    // tank_groups is declared for it.
                    b.Property<long?>("TankGroup")
                        .HasColumnName("tank_group")
                        .HasColumnType("INTEGER");

                    // TankNumber is not indexed on tanks, although most of the per-tank tables
                    // index their own tank_number.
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

                    // This entry mirrors the column Up adds: a nullable bool mapped to
                    // use_calibrated_straptable with store type bool. A change to either side has
                    // to be made on the other as well, or the target model stops matching the
                    // database.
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

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_tanks_deleted_at");

                    // An index on StraptableId without an explicit name, so EF derives its name by
                    // convention. It supports the Tanks-to-Straptables foreign key.
                    b.HasIndex("StraptableId");

                    b.ToTable("tanks");
                });

            // Users entity: a username, a password and a token stored as varchar(255) strings,
            // plus required admin flags. It has no timestamps and no index on username.
            modelBuilder.Entity("Maglink.Dbsch.Users", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("INTEGER");

                    // IsAdmin and IsSuperAdmin are independent NOT NULL bools, so the model allows
                    // any combination of the two.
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

            // A second Entity call with the same name adds to the Relays entity declared above
            // instead of creating a new one. The relationships are kept in these separate blocks
            // at the end, after every entity they mention has been declared.
            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    // Each relay may point to one tank through TanksId, and a tank exposes its
                    // relays through the Relays collection. Relay has no navigation back to the
                    // tank, hence the null. Because the key is nullable the relationship is
                    // optional, and with no OnDelete given, EF's default for optional
                    // relationships applies.
                    b.HasOne("Maglink.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    // Each detail row may point to one straptable through StraptablesId, and
                    // Straptables exposes them as Details. There is no navigation from a detail
                    // back to its straptable. The relationship is optional and uses the default
                    // delete behavior.
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    // Each tank may reference one straptable through the Straptable navigation.
                    // WithMany() has no collection, so a straptable has no navigation listing its
                    // tanks. This is separate from the Details relationship, and
                    // Calibrations.StraptableId takes part in neither.
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
