/*
 * Extends the tanks table with eight configuration columns, adds one System setting row, then
 * backfills the new auto leak test type from the existing enabled flag. Down drops the same eight
 * columns and deletes that setting row.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20230526125249_SldTankConfig")]
    public partial class SldTankConfig : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-nullable with a default of 0, so every existing row starts at 0 before the
            // backfill at the end of Up.
            migrationBuilder.AddColumn<long>(
                name: "auto_leak_test_type",
                table: "tanks",
                nullable: false,
                defaultValue: 0L);

            // Both boolean columns name the store type "bool" explicitly, while the other columns
            // leave the store type to the provider.
            migrationBuilder.AddColumn<bool>(
                name: "high_throughput_mode",
                table: "tanks",
                type: "bool",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "large_tank_mode",
                table: "tanks",
                type: "bool",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<double>(
                name: "manifold_offset",
                table: "tanks",
                nullable: false,
                defaultValue: 0.0);

            // The four nullable long columns get no default, so existing rows hold NULL in them.
            migrationBuilder.AddColumn<long>(
                name: "manifold_type",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "sld_leak_test_repetition",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "sld_leak_test_warning_period",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "sld_retest_limit",
                table: "tanks",
                nullable: true);

            // The group column is quoted because GROUP is an SQL keyword; value_int starts at 0
            // and the text and description fields are empty.
            migrationBuilder.Sql("INSERT INTO settings (created_at, updated_at, sequence, \"group\", key, value_text, value_int, value_real, value_date_time, description)\n                    VALUES('2023-05-26 12:00:00', '2023-05-26 12:00:00', 0, 'System', 'SldOfflineMode', '', 0, 0, '0001-01-01 00:00:00+00:00', '');");

            // Must run after the AddColumn calls above; rows whose old flag is true become 1, and
            // all others keep the default 0.
            migrationBuilder.Sql("UPDATE \"tanks\" SET auto_leak_test_type = 1 WHERE auto_leak_test_enabled = true;");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Neither Up nor Down touches auto_leak_test_enabled, so the old flag still holds its
            // values after this column is dropped.
            migrationBuilder.DropColumn(
                name: "auto_leak_test_type",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "high_throughput_mode",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "large_tank_mode",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "manifold_offset",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "manifold_type",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "sld_leak_test_repetition",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "sld_leak_test_warning_period",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "sld_retest_limit",
                table: "tanks");

            // Matches on group and key only, so it deletes every row with that pair, not just the
            // one Up inserted.
            migrationBuilder.Sql("DELETE FROM settings WHERE \"group\" = 'System' AND key = 'SldOfflineMode';");
        }
    }
}
