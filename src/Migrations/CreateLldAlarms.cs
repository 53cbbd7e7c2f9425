/*
 * Defines an Entity Framework Core migration for DataContext that, applied forward, creates the
 * lld_alarms table with a primary key and three non-unique indexes, and rolled back, removes it
 * again. The Migration attribute's id places this step in the ordered sequence of migrations, so
 * Up and Down run in that order relative to the others.
 */
using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20220202101900_CreateLldAlarms")]
    public partial class CreateLldAlarms : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward. The table must be created before the
        /// indexes, because each CreateIndex call refers to lld_alarms and its columns.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only id, lld_number and the lld_status columns are non-null, so every insert must
            // supply them; timing and pressure readings may stay null. The Sqlite:Autoincrement
            // annotation means ids of deleted rows are not reused.
            migrationBuilder.CreateTable(
                name: "lld_alarms",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ack_status = table.Column<long>(type: "INTEGER", nullable: true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    eltano_on = table.Column<long>(type: "bigint", nullable: true),
                    leak_rate = table.Column<double>(type: "REAL", nullable: true),
                    threshold = table.Column<double>(type: "REAL", nullable: true),
                    leak_result = table.Column<long>(type: "INTEGER", nullable: true),
                    lld_number = table.Column<long>(type: "INTEGER", nullable: false),
                    lld_status = table.Column<long>(type: "INTEGER", nullable: false),
                    lld_status_clear = table.Column<long>(type: "INTEGER", nullable: false),
                    lld_status_set = table.Column<long>(type: "INTEGER", nullable: false),
                    measured_on = table.Column<long>(type: "bigint", nullable: true),
                    reference_pressure = table.Column<double>(type: "REAL", nullable: true),
                    running_pressure = table.Column<double>(type: "REAL", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    user_threshold = table.Column<double>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    // In SQLite, an INTEGER primary key column becomes an alias for the rowid,
                    // which is what lets the Autoincrement annotation take effect on id.
                    table.PrimaryKey("PK_lld_alarms", x => x.id);
                });

            migrationBuilder.CreateIndex(
                name: "idx_lld_alarms_eltano",
                table: "lld_alarms",
                column: "id",
                unique: false);

            // Not unique, so many alarm rows may carry the same lld_number.
            migrationBuilder.CreateIndex(
                name: "idx_lld_alarms_lld_number",
                table: "lld_alarms",
                column: "lld_number",
                unique: false);

            // Not unique and on a nullable column, so rows may repeat a measured_on value or leave
            // it null.
            migrationBuilder.CreateIndex(
                name: "idx_lld_alarms_measured_on",
                table: "lld_alarms",
                column: "measured_on",
                unique: false);
        }

        /// <summary>
        /// Reverses Up. Any alarm rows stored in the table are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // In SQLite, dropping a table also drops its indexes, so no separate DropIndex calls
            // are needed.
            migrationBuilder.DropTable(
                name: "lld_alarms");
        }
    }
}
