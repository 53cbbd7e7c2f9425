/*
 * Schema migration, applied through Entity Framework Core against SQLite, that adds nullable
 * columns to the existing relays and hose_maps tables, then creates the llds table and an index on
 * it. The DbContext attribute binds it to DataContext. The timestamp-prefixed migration id sets
 * where it falls in the order migrations are applied.
 */
using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20210724222910_CreateLld")]
    public partial class CreateLld : Migration
    {
        /// <summary>
        /// Runs when the migration is applied, and its steps execute top to bottom. The index is
        /// created last because it needs the llds table to exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing relay rows get NULL and need no default value. No foreign key
            // to llds is declared, so the database does not check these ids.
            migrationBuilder.AddColumn<long>(name: "lld_id", table: "relays", nullable: true);

            migrationBuilder.AddColumn<long>(name: "sensor_id", table: "relays", nullable: true);

            // The address and position columns are added as a pair, and both are nullable for rows
            // that already exist.
            migrationBuilder.AddColumn<long>(name: "lim_input_address", table: "hose_maps", nullable: true);
            migrationBuilder.AddColumn<long>(name: "lim_input_position", table: "hose_maps", nullable: true);

            // Only id, auto_leak_test_enabled and enabled are non-null. Every other column accepts
            // NULL, so inserts need only these three values.
            migrationBuilder.CreateTable(
                name: "llds",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    auto_leak_test_enabled = table.Column<bool>(type: "bool", nullable: false),
                    auto_leak_test_repetition = table.Column<long>(type: "INTEGER", nullable: true),
                    auto_leak_test_warning_01 = table.Column<long>(type: "INTEGER", nullable: true),
                    auto_leak_test_warning_02 = table.Column<long>(type: "INTEGER", nullable: true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    enabled = table.Column<bool>(type: "bool", nullable: false),
                    io_sensor_address = table.Column<long>(type: "INTEGER", nullable: true),
                    io_sensor_position = table.Column<long>(type: "INTEGER", nullable: true),
                    lim_stp_address = table.Column<long>(type: "INTEGER", nullable: true),
                    lim_stp_position = table.Column<long>(type: "INTEGER", nullable: true),
                    line_beta = table.Column<double>(type: "REAL", nullable: true),
                    line_calibrated_beta = table.Column<double>(type: "REAL", nullable: true),
                    line_length = table.Column<double>(type: "REAL", nullable: true),
                    line_segment_volume = table.Column<double>(type: "REAL", nullable: true),
                    lld_description = table.Column<string>(type: "varchar(255)", nullable: true),
                    lld_number = table.Column<long>(type: "INTEGER", nullable: true),
                    minimum_dispensing_pressure = table.Column<double>(type: "REAL", nullable: true),
                    minimum_test_pressure = table.Column<double>(type: "REAL", nullable: true),
                    retest_limit = table.Column<long>(type: "INTEGER", nullable: true),
                    sensor_span = table.Column<double>(type: "REAL", nullable: true),
                    shutdown_enable_mask = table.Column<long>(type: "INTEGER", nullable: true),
                    tank_number = table.Column<long>(type: "INTEGER", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table =>
                {
                    // With SQLite autoincrement on this INTEGER key, ids of deleted rows are never
                    // reused.
                    table.PrimaryKey("PK_llds", x => x.id);
                });

            // The index is non-unique, so two llds rows may share the same lld_number.
            migrationBuilder.CreateIndex(
                name: "idx_llds_lld_number",
                table: "llds",
                column: "lld_number");
        }
    }
}
