/*
 * Entity Framework Core migration whose Up adds four nullable long (bigint-style) columns to the
 * tanks table and whose Down drops those same four columns, so both directions leave the schema
 * matching each other.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class AddTankAutoTest : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each column is nullable, so existing tank rows need no default value and simply hold
            // null until a value is written.
            migrationBuilder.AddColumn<long>(
                name: "auto_leak_test_duration",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "auto_leak_test_repetition",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "auto_leak_test_volume_percent",
                table: "tanks",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "auto_leak_test_warning_period",
                table: "tanks",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up column by column; rolling back discards any values already stored in
            // these four columns.
            migrationBuilder.DropColumn(
                name: "auto_leak_test_duration",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "auto_leak_test_repetition",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "auto_leak_test_volume_percent",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "auto_leak_test_warning_period",
                table: "tanks");
        }
    }
}
