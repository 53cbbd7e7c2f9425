/*
 * Adds one System settings row keyed RunningConfigurationTimestamp when migrating up, with empty
 * text and zero numeric values, and deletes it by group and key when migrating down.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20241018085454_RunningConfigurationTimestamp")]
    public partial class RunningConfigurationTimestamp : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The group column is double-quoted because GROUP is an SQL keyword; running inside
            // the migration's transaction lets a failed insert roll back with it.
            migrationBuilder.Sql(
              @"INSERT INTO settings (created_at, updated_at, sequence, ""group"", key, value_text, value_int, value_real, value_date_time, description)
                              VALUES('2024-10-18 08:00:00', '2024-10-18 08:00:00', 0, 'System', 'RunningConfigurationTimestamp', '', 0, 0, '0001-01-01 00:00:00+00:00', '');",
              suppressTransaction: false);
        }
        
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matching on group and key removes every row with that pair, not only the one Up
            // inserted.
            migrationBuilder.Sql(
              @"DELETE FROM settings WHERE ""group"" = 'System' AND key ='RunningConfigurationTimestamp';",
              suppressTransaction: false);
        }
    }
}
