/*
 * Adds two required integer columns to tank_alarms on upgrade and drops them on rollback; the
 * target model declares both as non-nullable long properties.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class IncludeTankAlarmChange : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 0 fills every existing row, which a non-nullable column needs.
            migrationBuilder.AddColumn<long>(
                name: "probe_status_clear",
                table: "tank_alarms",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "probe_status_set",
                table: "tank_alarms",
                nullable: false,
                defaultValue: 0L);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops exactly the two columns Up added, restoring the earlier table shape.
            migrationBuilder.DropColumn(
                name: "probe_status_clear",
                table: "tank_alarms");

            migrationBuilder.DropColumn(
                name: "probe_status_set",
                table: "tank_alarms");
        }
    }
}
