/*
 * Entity Framework Core migration that adds a required product_group column to product_types and
 * seeds two SiteInfo settings rows holding empty or zero values. Down deletes those rows and then
 * drops the column, undoing Up's steps in reverse order.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20240405072350_DatabasePreset")]
    public partial class DatabasePreset : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing product_types rows receive the default value
            // 0.
            migrationBuilder.AddColumn<long>(
                name: "product_group",
                table: "product_types",
                nullable: false,
                defaultValue: 0L);

            // The group column name is double-quoted because group is a reserved SQL word.
            migrationBuilder.Sql(
                @"INSERT INTO settings (created_at, updated_at, sequence, ""group"", key, value_text, value_int, value_real, value_date_time, description)
                VALUES('2024-04-05 12:00:00', '2024-04-05 12:00:00', 0, 'SiteInfo', 'CustomerId', '', 0, 0, '0001-01-01 00:00:00+00:00', '');
                INSERT INTO settings (created_at, updated_at, sequence, ""group"", key, value_text, value_int, value_real, value_date_time, description)
                VALUES('2024-04-05 12:00:00', '2024-04-05 12:00:00', 0, 'SiteInfo', 'UseDailyPasswords', '', 0, 0, '0001-01-01 00:00:00+00:00', '');");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This matches on group and key, so it also removes any rows with the same keys that
            // were added after Up ran.
            migrationBuilder.Sql(@"DELETE FROM settings WHERE ""group"" = 'SiteInfo' AND key IN ('CustomerId', 'UseDailyPasswords');");

            migrationBuilder.DropColumn(
                name: "product_group",
                table: "product_types");
        }
    }
}
