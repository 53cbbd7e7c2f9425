/*
 * EF Core migration that adds a nullable 64-bit column probe_water_float to the tanks table, and
 * drops it on rollback.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20220928082310_WaterFloatsType")]
    public partial class WaterFloatsType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, existing tank rows need no default and read null.
            migrationBuilder.AddColumn<long>(
                name: "probe_water_float",
                table: "tanks",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it.
            migrationBuilder.DropColumn(
                name: "probe_water_float",
                table: "tanks");
        }
    }
}
