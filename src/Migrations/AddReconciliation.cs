/*
 * Rolls back the reconciliation schema by dropping the daily and hourly reconciliation tables and
 * removing the average_calibration column from straptable_details.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class AddReconciliation : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "daily_reconciliations");

            migrationBuilder.DropTable(
                name: "hourly_reconciliations");

            // Dropping the column deletes any calibration values stored in it, and a later
            // migration that adds it back will not restore them.
            migrationBuilder.DropColumn(
                name: "average_calibration",
                table: "straptable_details");
        }
    }
}
