/*
 * Extends an SQLite schema for tank stock reconciliation. It adds a nullable calibration value to
 * each straptable_details row and creates one table for daily reconciliation records and one for
 * hourly ones. Both new tables key rows by an autoincrementing id and tie them to a tank only
 * through an unconstrained tank_number column. Every column other than id is nullable, so a row
 * can be inserted with any subset of readings. The closing indexes let a tank's history be looked
 * up by tank_number without scanning the whole table.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20200923123805_AddReconciliation")]
    public partial class AddReconciliation : Migration
    {
        /// <summary>
        /// Steps run in order: both tables must exist before their indexes are created. Down is in
        /// AddReconciliation.cs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable and given no default, existing straptable_details
            // rows keep working and read NULL here until a value is written. Any code that reads
            // it must treat NULL as "not set" rather than zero.
            migrationBuilder.AddColumn<long>(
                name: "average_calibration",
                table: "straptable_details",
                nullable: true);

            // The open_time and close_time columns are declared bigint and hold numbers, unlike
            // created_at, updated_at and deleted_at, which are datetime. SQLite gives a bigint
            // declaration INTEGER affinity, so these columns store 64-bit integers just like the
            // INTEGER columns.
            migrationBuilder.CreateTable(
                name: "daily_reconciliations",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    bookstock = table.Column<double>(type: "REAL", nullable: true),
                    close_time = table.Column<long>(type: "bigint", nullable: true),
                    closing_product_density = table.Column<double>(type: "REAL", nullable: true),
                    closing_product_stock = table.Column<double>(type: "REAL", nullable: true),
                    closing_product_temperature = table.Column<double>(type: "REAL", nullable: true),
                    closing_water_stock = table.Column<double>(type: "REAL", nullable: true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deliveries = table.Column<double>(type: "REAL", nullable: true),
                    evaporation = table.Column<double>(type: "REAL", nullable: true),
                    event_flag = table.Column<long>(type: "INTEGER", nullable: true),
                    open_time = table.Column<long>(type: "bigint", nullable: true),
                    opening_product_density = table.Column<double>(type: "REAL", nullable: true),
                    opening_product_stock = table.Column<double>(type: "REAL", nullable: true),
                    opening_product_temperature = table.Column<double>(type: "REAL", nullable: true),
                    opening_water_stock = table.Column<double>(type: "REAL", nullable: true),
                    sale = table.Column<double>(type: "REAL", nullable: true),
                    sale_compensated = table.Column<double>(type: "REAL", nullable: true),
                    tank_number = table.Column<long>(type: "INTEGER", nullable: true),
                    temperature = table.Column<double>(type: "REAL", nullable: true),
                    test_vend = table.Column<double>(type: "REAL", nullable: true),
                    theft = table.Column<double>(type: "REAL", nullable: true),
                    unaccounted = table.Column<double>(type: "REAL", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    water = table.Column<double>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    // The id column is the only key and the only NOT NULL column. No uniqueness is
                    // placed on tank_number or the time columns, so nothing here stops two daily
                    // rows for the same tank and period.
                    table.PrimaryKey("PK_daily_reconciliations", x => x.id);
                });

            // The hourly table holds one period's variances, the daily one opening and closing
            // stock; the two tables are not interchangeable row for row.
            migrationBuilder.CreateTable(
                name: "hourly_reconciliations",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    average_temperature = table.Column<double>(type: "REAL", nullable: true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deliveries_variance = table.Column<double>(type: "REAL", nullable: true),
                    duration = table.Column<long>(type: "INTEGER", nullable: true),
                    evaporation_variance = table.Column<double>(type: "REAL", nullable: true),
                    event_flag = table.Column<long>(type: "INTEGER", nullable: true),
                    gross_product_volume = table.Column<double>(type: "REAL", nullable: true),
                    net_product_volume = table.Column<double>(type: "REAL", nullable: true),
                    product_density = table.Column<double>(type: "REAL", nullable: true),
                    product_level = table.Column<double>(type: "REAL", nullable: true),
                    sale = table.Column<double>(type: "REAL", nullable: true),
                    sale_compensated = table.Column<double>(type: "REAL", nullable: true),
                    tank_number = table.Column<long>(type: "INTEGER", nullable: true),
                    temperature_variance = table.Column<double>(type: "REAL", nullable: true),
                    time = table.Column<long>(type: "bigint", nullable: true),
                    unaccounted_variance = table.Column<double>(type: "REAL", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    water_variance = table.Column<double>(type: "REAL", nullable: true),
                    water_volume = table.Column<double>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    // With the Sqlite:Autoincrement annotation on id, SQLite does not reuse the
                    // ids of deleted rows. The deleted_at column is a separate, nullable timestamp
                    // that this schema never checks.
                    table.PrimaryKey("PK_hourly_reconciliations", x => x.id);
                });

            // The index is not unique, so any number of daily rows may share a tank_number,
            // including NULL. It speeds up lookups of one tank's rows but does not check that the
            // tank exists.
            migrationBuilder.CreateIndex(
                name: "idx_daily_reconciliations_tank_number",
                table: "daily_reconciliations",
                column: "tank_number");

            // This index mirrors the daily one: it is non-unique, covers the single tank_number
            // column and is named with the same idx_ prefix.
            migrationBuilder.CreateIndex(
                name: "idx_hourly_reconciliations_tank_number",
                table: "hourly_reconciliations",
                column: "tank_number");
        }
    }
}
