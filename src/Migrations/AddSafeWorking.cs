/*
 * Adds three columns to the tanks table and fills one of them from existing data: two required
 * density thresholds and a nullable safe working capacity computed from each row's volume figures.
 * Down removes all three.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20240229100953_AddSafeWorking")]
    public partial class AddSafeWorking : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so every existing row receives 300.0. The low threshold
            // below gets the same default.
            migrationBuilder.AddColumn<double>(
                name: "high_density_threshold",
                table: "tanks",
                nullable: false,
                defaultValue: 300.0);

            migrationBuilder.AddColumn<double>(
                name: "low_density_threshold",
                table: "tanks",
                nullable: false,
                defaultValue: 300.0);

            migrationBuilder.AddColumn<double>(
                name: "safe_working_capacity",
                table: "tanks",
                nullable: true);

            // Must run after the column above exists. For example, max_volume 1000 and
            // working_capacity 90 give 1000 * 90 / 100.0 = 900, so working_capacity is read as a
            // percentage. A row with either input NULL stays NULL.
            migrationBuilder.Sql($@"UPDATE ""tanks"" SET safe_working_capacity = max_volume * working_capacity / 100.0 WHERE safe_working_capacity IS NULL;");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards their stored values, including the computed
            // capacities.
            migrationBuilder.DropColumn(
                name: "high_density_threshold",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "low_density_threshold",
                table: "tanks");

            migrationBuilder.DropColumn(
                name: "safe_working_capacity",
                table: "tanks");
        }        
    }
}
