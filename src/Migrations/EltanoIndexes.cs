/*
 * An Entity Framework Core migration against DataContext that adds an index on the eltano_on
 * column of six tables in Up and removes them in Down. The Migration attribute's id determines
 * where it runs in the migration sequence. Down drops exactly the names and tables that Up
 * creates, so rolling back returns the schema to its earlier state.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20231205080342_EltanoIndexes")]
    public partial class EltanoIndexes : Migration
    {
        /// <summary>
        /// Adds a non-unique index on eltano_on to six tables so that rows can be looked up by
        /// that column without a full table scan; the indexes add no constraint on the data.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each index covers the single eltano_on column and gets an explicit name rather than
            // an EF-generated one. Down looks indexes up by these exact names, so renaming one
            // here requires the same change in Down.
            migrationBuilder.CreateIndex(
                name: "idx_tank_alarms_eltano_on",
                table: "tank_alarms",
                column: "eltano_on");

            migrationBuilder.CreateIndex(
                name: "idx_sensor_alarms_eltano_on",
                table: "sensor_alarms",
                column: "eltano_on");

            migrationBuilder.CreateIndex(
                name: "idx_sales_eltano_on",
                table: "sales",
                column: "eltano_on");

            migrationBuilder.CreateIndex(
                name: "idx_measurements_eltano_on",
                table: "measurements",
                column: "eltano_on");

            migrationBuilder.CreateIndex(
                name: "idx_lld_alarms_eltano_on",
                table: "lld_alarms",
                column: "eltano_on");

            migrationBuilder.CreateIndex(
                name: "idx_deliveries_eltano_on",
                table: "deliveries",
                column: "eltano_on");
        }

        /// <summary>
        /// Reverses Up by dropping each index by its name and table. The six indexes are
        /// independent of each other, so the order of the drops does not matter.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "idx_tank_alarms_eltano_on",
                table: "tank_alarms");

            migrationBuilder.DropIndex(
                name: "idx_sensor_alarms_eltano_on",
                table: "sensor_alarms");

            migrationBuilder.DropIndex(
                name: "idx_sales_eltano_on",
                table: "sales");

            migrationBuilder.DropIndex(
                name: "idx_measurements_eltano_on",
                table: "measurements");

            migrationBuilder.DropIndex(
                name: "idx_lld_alarms_eltano_on",
                table: "lld_alarms");

            migrationBuilder.DropIndex(
                name: "idx_deliveries_eltano_on",
                table: "deliveries");
        }
    }
}
