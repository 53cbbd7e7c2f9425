/*
 * EF Core migration that seeds a single settings row under group System and key BlankDoor with
 * empty text and zero values, and deletes it again when the migration is rolled back.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20240412060559_BlankdoorMode")]
    public partial class BlankdoorMode : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column name group is double-quoted because GROUP is a reserved SQL word.
            migrationBuilder.Sql(@"INSERT INTO settings (created_at, updated_at, sequence, ""group"", key, value_text, value_int, value_real, value_date_time, description)
                              VALUES('2024-04-12 08:00:00', '2024-04-12 08:00:00', 0, 'System', 'BlankDoor', '', 0, 0, '0001-01-01 00:00:00+00:00', '');");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on group and key only, so any row with that pair is removed, not just the
            // seeded one.
            migrationBuilder.Sql(@"DELETE FROM settings WHERE ""group"" = 'System' AND key ='BlankDoor';");
        }
    }
}
