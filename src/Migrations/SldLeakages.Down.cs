/*
 * Reverses the SldLeakages migration by dropping the sld_counters and sld_leakages_details tables
 * and removing one column from the leakages table.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class SldLeakages : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable("sld_counters");
            migrationBuilder.DropTable("sld_leakages_details");
            // The first argument is the column name and the second is its table.
            migrationBuilder.DropColumn("auto_leak_test_type", "leakages");
        }
    }
}
