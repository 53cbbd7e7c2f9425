/*
 * Rolls back the SldLeakagesDiag migration by dropping the sld_leakages_diagnostics table.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    public partial class SldLeakagesDiag : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also discards every row stored in it.
            migrationBuilder.DropTable(
                name: "sld_leakages_diagnostics");
        }
    }
}
