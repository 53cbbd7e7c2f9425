/*
 * Reverts this migration's schema by dropping the llds table, the lld_id and sensor_id columns
 * from relays, and the lim_input_address and lim_input_position columns from hose_maps.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class CreateLld : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// EF Core runs this when the migration is rolled back.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "llds");

            // Dropping a column deletes the values stored in it, so rolling back loses this data.
            migrationBuilder.DropColumn(
                name: "lld_id",
                table: "relays");

            migrationBuilder.DropColumn(
                name: "sensor_id",
                table: "relays");

            migrationBuilder.DropColumn(
                name: "lim_input_address",
                table: "hose_maps");

            migrationBuilder.DropColumn(
                name: "lim_input_position",
                table: "hose_maps");
        }
    }
}
