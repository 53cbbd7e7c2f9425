/*
 * Adds density, threshold and probe-setting columns to tanks, a thermal algorithm column to
 * product_types and a device_server column to detections, then fills them with raw SQL. Up adds
 * every column before running its SQL, so those statements can write into the new columns. The SQL
 * then inserts five probetype option rows, sets base densities per product key, and remaps each
 * tank's probe_type and probe_water_float. Down deletes those option rows and drops the added
 * columns, leaving the rewritten values in place.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20230220093526_AllProbesConfig")]
    public partial class AllProbesConfig : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-null columns need a default so that tanks already in the table get a value, here
            // 830.0 for every existing row.
            migrationBuilder.AddColumn<double>(
                name: "aef_separation_threshold",
                table: "tanks",
                nullable: false,
                defaultValue: 830.0);

            migrationBuilder.AddColumn<double>(
                name: "aef_water_threshold",
                table: "tanks",
                nullable: false,
                defaultValue: 920.0);

            // Nullable columns added without a default leave every existing tank holding NULL
            // until something writes them.
            migrationBuilder.AddColumn<long>(
                name: "application_type",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "density_manual_temperature",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "measured_density_tolerance",
                table: "tanks",
                nullable: false,
                defaultValue: 20.0);

            migrationBuilder.AddColumn<double>(
                name: "probe_aef_densmeter_coeff_a",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "probe_aef_densmeter_coeff_b",
                table: "tanks",
                nullable: true);

            // The store type is set to "bool" explicitly rather than taken from the provider's
            // mapping for the CLR bool.
            migrationBuilder.AddColumn<bool>(
                name: "probe_custom_tlt",
                table: "tanks",
                type: "bool",
                nullable: false,
                defaultValue: false);

            // Up's tank SQL later sets this to 1 where probe_type is 7 or 11. That test runs
            // before those types are merged into 6, so afterwards this flag is the only column
            // that still marks them. Example: a tank of type 11 with a NULL water float gets float
            // 0, then densmeter 1, then float 2, and finally type 6.
            migrationBuilder.AddColumn<long>(
                name: "probe_densmeter",
                table: "tanks",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<double>(
                name: "probe_densmeter_coeff_a",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "probe_densmeter_coeff_b",
                table: "tanks",
                nullable: true);

            // Up's tank SQL sets this to 1 where probe_water_float is 3 or more, and to 2 where
            // probe_type is 14 and the float is exactly 3. Both statements run before the float is
            // clamped to 1, which would erase the 3. Example: type 14 with float 3 ends with
            // ignore 2, float 1 and type 14 unchanged.
            migrationBuilder.AddColumn<long>(
                name: "probe_water_ignore",
                table: "tanks",
                nullable: false,
                defaultValue: 0L);


            migrationBuilder.AddColumn<double>(
                name: "thermal_expansion_coeff",
                table: "tanks",
                nullable: true);

            // This column is added before the product_types SQL below writes it. Keys that SQL
            // does not set keep the default 0.
            migrationBuilder.AddColumn<long>(
                name: "thermal_algorithm",
                table: "product_types",
                nullable: false,
                defaultValue: 0L);


            // Every existing detection row gets 0 for device_server.
            migrationBuilder.AddColumn<long>(
                name: "device_server",
                table: "detections",
                nullable: false,
                defaultValue: 0L);

            // Each inserted row uses the same number for "order" and value_int. The group and
            // order columns are double-quoted because GROUP and ORDER are reserved SQL keywords.
            migrationBuilder.Sql(@"INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2023-02-09 00:00:00', '2023-02-20 00:00:00', 'probetype', 9, 9, 'DMP RF');
                  INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2023-02-09 00:00:00', '2023-02-20 00:00:00', 'probetype', 16, 16, 'Radar');
                  INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2023-02-09 00:00:00', '2023-02-20 00:00:00', 'probetype', 17, 17, 'DMP Flex');
                  INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2023-02-09 00:00:00', '2023-02-20 00:00:00', 'probetype', 18, 18, 'OPW 924A');
                  INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2023-02-09 00:00:00', '2023-02-20 00:00:00', 'probetype', 19, 19, 'XMT EXd');");

            // Sets base_density for keys 0 through 20; rows with any other key keep their current
            // value. Only keys 0, 19 and 20 get thermal_algorithm 1. For example, key 7 ends with
            // density 455.0 and algorithm 0.
            migrationBuilder.Sql(@"UPDATE ""product_types"" SET base_density = 1000.0 WHERE key = 0;
                UPDATE ""product_types"" SET base_density = 815.0 WHERE key = 1;
                UPDATE ""product_types"" SET base_density = 840.0 WHERE key = 2;
                UPDATE ""product_types"" SET base_density = 840.0 WHERE key = 3;
                UPDATE ""product_types"" SET base_density = 840.0 WHERE key = 4;
                UPDATE ""product_types"" SET base_density = 835.0 WHERE key = 5;
                UPDATE ""product_types"" SET base_density = 880.0 WHERE key = 6;
                UPDATE ""product_types"" SET base_density = 455.0 WHERE key = 7;
                UPDATE ""product_types"" SET base_density = 540.0 WHERE key = 8;
                UPDATE ""product_types"" SET base_density = 780.0 WHERE key = 9;
                UPDATE ""product_types"" SET base_density = 735.0 WHERE key = 10;
                UPDATE ""product_types"" SET base_density = 745.0 WHERE key = 11;
                UPDATE ""product_types"" SET base_density = 780.0 WHERE key = 12;
                UPDATE ""product_types"" SET base_density = 740.0 WHERE key = 13;
                UPDATE ""product_types"" SET base_density = 740.0 WHERE key = 14;
                UPDATE ""product_types"" SET base_density = 740.0 WHERE key = 15;
                UPDATE ""product_types"" SET base_density = 745.0 WHERE key = 16;
                UPDATE ""product_types"" SET base_density = 830.0 WHERE key = 17;
                UPDATE ""product_types"" SET base_density = 820.0 WHERE key = 18;
                UPDATE ""product_types"" SET base_density = 1085.0 WHERE key = 19;
                UPDATE ""product_types"" SET base_density = 1086.0 WHERE key = 20;
                UPDATE ""product_types"" SET thermal_algorithm = 1 WHERE key = 0;
                UPDATE ""product_types"" SET thermal_algorithm = 1 WHERE key = 19;
                UPDATE ""product_types"" SET thermal_algorithm = 1 WHERE key = 20;");

            // Updating probe water float
            migrationBuilder.Sql(@"UPDATE ""tanks"" SET probe_water_float = 0 WHERE probe_water_float IS NULL;
                UPDATE ""tanks"" SET probe_densmeter = 1 WHERE probe_type = 7 OR probe_type = 11;
                UPDATE ""tanks"" SET probe_water_ignore = 1 WHERE probe_water_float >= 3;
                UPDATE ""tanks"" SET probe_water_ignore = 2 WHERE probe_type = 14 AND probe_water_float = 3;
                UPDATE ""tanks"" SET probe_water_float = 1 WHERE probe_water_float >= 1;
                UPDATE ""tanks"" SET probe_water_float = 2 WHERE probe_type = 4 OR probe_type = 5 OR probe_type = 8 OR probe_type = 10 OR probe_type = 11;
                UPDATE ""tanks"" SET probe_water_float = 1 WHERE probe_type = 14;
                UPDATE ""tanks"" SET probe_type = 0 WHERE probe_type = 0 OR probe_type = 4;
                UPDATE ""tanks"" SET probe_type = 2 WHERE probe_type = 2 OR probe_type = 5;
                UPDATE ""tanks"" SET probe_type = 6 WHERE probe_type = 6 OR probe_type = 7 OR probe_type = 8 OR probe_type = 10 OR probe_type = 11;
                UPDATE ""tanks"" SET probe_type = 13 WHERE probe_type = 13 OR probe_type = 15;");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on group and value_int, so it removes every probetype option with these
            // values, not only the rows Up inserted.
            migrationBuilder.Sql(@"DELETE FROM options WHERE ""group"" = 'probetype' AND value_int IN (9, 16, 17, 18, 19);");

            // The rewritten tank and product values stay as they are.
            migrationBuilder.DropColumn(
                name: "aef_separation_threshold",
                table: "tanks");

            // Existing tanks lose their threshold values with this column; running Up again
            // restores the default rather than any edited value.
            migrationBuilder.DropColumn(
                name: "aef_water_threshold",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "application_type",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "density_manual_temperature",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "measured_density_tolerance",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "probe_aef_densmeter_coeff_a",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "probe_aef_densmeter_coeff_b",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "probe_custom_tlt",
                table: "tanks");

            // Up merged probe types 7 and 11 into 6, and that merge is not undone. Once this flag
            // is dropped, those tanks can no longer be told apart from type 6 tanks.
            migrationBuilder.DropColumn(
                name: "probe_densmeter",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "probe_densmeter_coeff_a",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "probe_densmeter_coeff_b",
                table: "tanks");

            // The water-ignore codes were derived from float values of 3 or more that Up clamped
            // to 1, so dropping this column loses that distinction.
            migrationBuilder.DropColumn(
                name: "probe_water_ignore",
                table: "tanks");


            migrationBuilder.DropColumn(
                name: "thermal_expansion_coeff",
                table: "tanks");

            // Dropping the algorithm flag leaves the base_density values written by Up on every
            // product type.
            migrationBuilder.DropColumn(
                name: "thermal_algorithm",
                table: "product_types");


            // Removes the last column Up added; after Down, each of the fifteen added columns is
            // gone.
            migrationBuilder.DropColumn(
                name: "device_server",
                table: "detections");
        }
    }
}
