/*
 * Adds an optional numeric sudden_loss column to tank_alarms when applied, and removes it when
 * rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20220807151350_AddTankSuddenLoss")]
    public partial class AddTankSuddenLoss : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing alarm rows are left without a value.
            migrationBuilder.AddColumn<double>(
                name: "sudden_loss",
                table: "tank_alarms",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any sudden_loss values already stored.
            migrationBuilder.DropColumn(
                name: "sudden_loss",
                table: "tank_alarms");
        }
    }
}
