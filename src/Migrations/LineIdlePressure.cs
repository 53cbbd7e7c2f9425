/*
 * An Entity Framework Core migration that adds three nullable columns to the llds table and
 * removes them again when rolled back. Down drops exactly the columns that Up creates, so any
 * column added to one must be mirrored in the other.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20260204064117_LineIdlePressure")]
    public partial class LineIdlePressure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows that already exist get no value instead of needing a default; the
            // next two columns do the same.
            migrationBuilder.AddColumn<double>(
                name: "large_leak_threshold",
                table: "llds",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "minimum_idle_pressure",
                table: "llds",
                type: "REAL",
                nullable: true);

            // Stored as INTEGER, matching the long CLR type, unlike the two REAL columns above.
            migrationBuilder.AddColumn<long>(
                name: "minimum_idle_pressure_time",
                table: "llds",
                type: "INTEGER",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards any data already stored in it.
            migrationBuilder.DropColumn(
                name: "large_leak_threshold",
                table: "llds");

            migrationBuilder.DropColumn(
                name: "minimum_idle_pressure",
                table: "llds");

            migrationBuilder.DropColumn(
                name: "minimum_idle_pressure_time",
                table: "llds");
        }
    }
}
