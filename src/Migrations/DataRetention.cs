/*
 * Adds indexes on the time column of ten tables and seeds three settings rows under the group
 * DataRetention, and Down undoes both. Up builds the indexes first and then runs one SQL batch of
 * inserts. Down deletes the seeded rows before dropping the indexes in the same order they were
 * created. The migration id in the Migration attribute sets where this step falls in the migration
 * sequence, and DbContext ties it to DataContext.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20240327180433_DataRetention")]
    public partial class DataRetention : Migration
    {
        /// <summary>
        /// Each index covers a single column and carries an explicit name, so Down can drop it by
        /// name; renaming one here means renaming it in Down too.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The indexed columns differ by table (created_at, end_time, final_time, time_b, time,
            // close_time), so each index fits the column that table uses for its timestamp and can
            // serve queries that filter or sort on it.
            migrationBuilder.CreateIndex(
                name: "idx_straptables_created_at",
                table: "straptables",
                column: "created_at");

            migrationBuilder.CreateIndex(
                name: "idx_spoolers_created_at",
                table: "spoolers",
                column: "created_at");

            migrationBuilder.CreateIndex(
                name: "idx_sld_leakages_diagnostics_end_time",
                table: "sld_leakages_diagnostics",
                column: "end_time");

            migrationBuilder.CreateIndex(
                name: "idx_shifts_final_time",
                table: "shifts",
                column: "final_time");

            migrationBuilder.CreateIndex(
                name: "idx_sales_time_b",
                table: "sales",
                column: "time_b");

            migrationBuilder.CreateIndex(
                name: "idx_lld_leakages_final_time",
                table: "lld_leakages",
                column: "final_time");
            
            migrationBuilder.CreateIndex(
                name: "idx_leakages_final_time",
                table: "leakages",
                column: "final_time");

            migrationBuilder.CreateIndex(
                name: "idx_hourly_reconciliations_time",
                table: "hourly_reconciliations",
                column: "time");

            migrationBuilder.CreateIndex(
                name: "idx_deliveries_final_time",
                table: "deliveries",
                column: "final_time");

            migrationBuilder.CreateIndex(
                name: "idx_daily_reconciliations_close_time",
                table: "daily_reconciliations",
                column: "close_time");

            // Each row stores its value in the typed column that fits it and leaves the others
            // empty or zero: Time keeps '3:30' in value_text, while Months keeps 6 and
            // MonthsCompliance keeps 13 in value_int. group is quoted because GROUP is an SQL
            // keyword.
            migrationBuilder.Sql(
                @"INSERT INTO settings (created_at, updated_at, sequence, ""group"", key, value_text, value_int, value_real, value_date_time, description)
                    VALUES('2024-03-27 00:00:00', '2024-03-27 00:00:00', 0, 'DataRetention', 'Time', '3:30', 0, 0, '0001-01-01 00:00:00+00:00', '');
                INSERT INTO settings (created_at, updated_at, sequence, ""group"", key, value_text, value_int, value_real, value_date_time, description)
                    VALUES('2024-03-27 00:00:00', '2024-03-27 00:00:00', 0, 'DataRetention', 'Months', '', 6, 0, '0001-01-01 00:00:00+00:00', '');
                INSERT INTO settings (created_at, updated_at, sequence, ""group"", key, value_text, value_int, value_real, value_date_time, description)
                    VALUES('2024-03-27 00:00:00', '2024-03-27 00:00:00', 0, 'DataRetention', 'MonthsCompliance', '', 13, 0, '0001-01-01 00:00:00+00:00', '');");
        }

        /// <summary>
        /// The steps run in the reverse kind of order to Up, rows first and then indexes, and each
        /// drop names the same table as its create.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The filter matches on group and key alone, so it also deletes any row with these
            // keys that Up did not insert.
            migrationBuilder.Sql(@"DELETE FROM settings WHERE ""group"" = 'DataRetention' AND key IN ('Time', 'Months', 'MonthsCompliance');");

            // DropIndex takes the same name given to CreateIndex in Up; a name that doesn't match
            // makes the drop fail.
            migrationBuilder.DropIndex(
                name: "idx_straptables_created_at",
                table: "straptables");

            migrationBuilder.DropIndex(
                name: "idx_spoolers_created_at",
                table: "spoolers");

            migrationBuilder.DropIndex(
                name: "idx_sld_leakages_diagnostics_end_time",
                table: "sld_leakages_diagnostics");

            migrationBuilder.DropIndex(
                name: "idx_shifts_final_time",
                table: "shifts");

            migrationBuilder.DropIndex(
                name: "idx_sales_time_b",
                table: "sales");

            migrationBuilder.DropIndex(
                name: "idx_lld_leakages_final_time",
                table: "lld_leakages");
            
            migrationBuilder.DropIndex(
                name: "idx_leakages_final_time",
                table: "leakages");

            migrationBuilder.DropIndex(
                name: "idx_hourly_reconciliations_time",
                table: "hourly_reconciliations");

            migrationBuilder.DropIndex(
                name: "idx_deliveries_final_time",
                table: "deliveries");

            migrationBuilder.DropIndex(
                name: "idx_daily_reconciliations_close_time",
                table: "daily_reconciliations");
        }
    }
}
