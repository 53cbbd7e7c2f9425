/*
 * Entity Framework Core migration that adds a non-nullable boolean compliance column to the
 * sensors table and drops it on rollback.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;
namespace Valdelio.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20221025061043_SensorCompliance")]
    public partial class SensorCompliance : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false, because a non-nullable column needs a value for them.
            migrationBuilder.AddColumn<bool>(
                name: "compliance",
                table: "sensors",
                type: "bool",
                nullable: false,
                defaultValue: false);
        }
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards every stored compliance value, so reapplying resets them to false.
            migrationBuilder.DropColumn(
                name: "compliance",
                table: "sensors");
        }
    }
}
