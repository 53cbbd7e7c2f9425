/*
 * Adds six recirculation and temperature-threshold columns to the tanks table in Up, and Down
 * drops the same six columns to undo it. The migration runner calls Up when applying this
 * migration and Down when rolling it back.
 */
#nullable disable

using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20250624085032_Recirculation")]
    public partial class Recirculation : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both threshold columns are nullable, so existing tank rows simply get NULL and no
            // default value is needed.
            migrationBuilder.AddColumn<double>(
                name: "high_temperature_threshold",
                table: "tanks",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "low_temperature_threshold",
                table: "tanks",
                type: "REAL",
                nullable: true);

            // This is the only non-nullable column added, so existing rows need a value; the
            // default of false fills them and leaves recirculation off for every tank that already
            // exists.
            migrationBuilder.AddColumn<bool>(
                name: "recirculation_enabled",
                table: "tanks",
                type: "bool",
                nullable: false,
                defaultValue: false);

            // The three address and type columns map long properties to nullable INTEGER, so tanks
            // without recirculation hardware can leave them as NULL.
            migrationBuilder.AddColumn<long>(
                name: "recirculation_output_address",
                table: "tanks",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "recirculation_output_type",
                table: "tanks",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "recirculation_sensor_address",
                table: "tanks",
                type: "INTEGER",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any values stored in them. Rolling back and then
            // reapplying brings the columns back as NULL, or false for recirculation_enabled.
            migrationBuilder.DropColumn(
                name: "high_temperature_threshold",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "low_temperature_threshold",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "recirculation_enabled",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "recirculation_output_address",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "recirculation_output_type",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "recirculation_sensor_address",
                table: "tanks");
        }
    }
}
