/*
 * An Entity Framework Core migration that adds a nullable double column alarm_hh_water to the
 * tanks table, and removes it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations;

[DbContext(typeof(Dbsch.DataContext))]
[Migration("20230324090158_AddWaterHighHigh")]
public partial class AddWaterHighHigh : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable, so existing tank rows get null rather than needing a default value.
        migrationBuilder.AddColumn<double>(
            name: "alarm_hh_water",
            table: "tanks",
            nullable: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back discards any values stored in this column.
        migrationBuilder.DropColumn(
            name: "alarm_hh_water",
            table: "tanks");
    }
}
