/*
 * EF Core migration that reshapes the Devices table: Up drops SensorDepth and renames the two
 * fixed-surface columns to tank columns, and Down reverses the renames and re-adds SensorDepth.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20231220072327_TankSerialize")]
    public partial class TankSerialize : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so rolling back cannot bring them
            // back.
            migrationBuilder.DropColumn(
                name: "SensorDepth",
                table: "Devices");

            // A rename keeps the column's existing data and type and changes only its name.
            migrationBuilder.RenameColumn(
                name: "FixedSurfaceTemp",
                table: "Devices",
                newName: "TankTemp");

            migrationBuilder.RenameColumn(
                name: "FixedSurface",
                table: "Devices",
                newName: "TankVolume");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "TankTemp",
                table: "Devices",
                newName: "FixedSurfaceTemp");

            migrationBuilder.RenameColumn(
                name: "TankVolume",
                table: "Devices",
                newName: "FixedSurface");

            // The column is re-added as nullable so existing rows can hold null, since the dropped
            // values are gone.
            migrationBuilder.AddColumn<decimal>(
                name: "SensorDepth",
                table: "Devices",
                type: "decimal(18,2)",
                nullable: true);
        }
    }
}
