/*
 * Adds a non-null boolean UPGRADE_ERR column to the MASTER table when applied, and removes it when
 * rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20250624085032_Recirculation")]
    public partial class Recirculation : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The bool is stored in an INTEGER column, and because the column is non-nullable,
            // existing rows get false.
            migrationBuilder.AddColumn<bool>(
                name: "UPGRADE_ERR",
                table: "MASTER",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This reverses Up, so any UPGRADE_ERR values already recorded are discarded.
            migrationBuilder.DropColumn(
                name: "UPGRADE_ERR",
                table: "MASTER");
        }
    }
}
