/*
 * Moves this schema's secondary indexes from one set to another and back again. Up drops the
 * soft-delete indexes on the deleted_at columns, along with two older indexes on measurements. It
 * then adds indexes on tank_number, measured_on, id and file_record_id. Down undoes each of those
 * steps, so applying and then reverting the migration leaves the same index set as before. The
 * index names created here match the HasDatabaseName values in the target model that the designer
 * partial builds, and that model is what later migrations are compared against.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20210411201243_IndexData")]
    public partial class IndexData : Migration
    {
        /// <summary>
        /// Runs all the drops before any of the creates. No name is both dropped and created in
        /// this method, so this order is for readability only.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // These deleted_at indexes span several tables. Each DropIndex names an existing
            // index, so applying Up to a database that lacks one of them makes the migration fail
            // at that step.
            migrationBuilder.DropIndex(
                name: "idx_tanks_deleted_at",
                table: "tanks");

            migrationBuilder.DropIndex(
                name: "idx_tank_groups_deleted_at",
                table: "tank_groups");

            migrationBuilder.DropIndex(
                name: "idx_tank_alarms_deleted_at",
                table: "tank_alarms");

            migrationBuilder.DropIndex(
                name: "idx_settings_deleted_at",
                table: "settings");

            migrationBuilder.DropIndex(
                name: "idx_sales_deleted_at",
                table: "sales");

            migrationBuilder.DropIndex(
                name: "idx_relays_deleted_at",
                table: "relays");

            migrationBuilder.DropIndex(
                name: "idx_options_deleted_at",
                table: "options");

            migrationBuilder.DropIndex(
                name: "idx_notifications_deleted_at",
                table: "notifications");

            migrationBuilder.DropIndex(
                name: "idx_measurements_deleted_at",
                table: "measurements");

            // This index covers the id column, not a eltano column. Down rebuilds it on id to
            // match.
            migrationBuilder.DropIndex(
                name: "idx_measurements_eltano",
                table: "measurements");

            // Dropped with no replacement under this name. In the target model, the only index on
            // measurements is idx_measurements_measured_on, so filters on measurements by
            // tank_number no longer have a dedicated index.
            migrationBuilder.DropIndex(
                name: "idx_measurements_tank_number",
                table: "measurements");

            migrationBuilder.DropIndex(
                name: "idx_leakages_deleted_at",
                table: "leakages");

            migrationBuilder.DropIndex(
                name: "idx_deliveries_deleted_at",
                table: "deliveries");

            migrationBuilder.DropIndex(
                name: "idx_contacts_deleted_at",
                table: "contacts");

            // None of these CreateIndex calls sets unique, so each new index allows duplicate
            // values. For example, two tanks rows can share a tank_number.
            migrationBuilder.CreateIndex(
                name: "idx_tanks_tank_number",
                table: "tanks",
                column: "tank_number");

            migrationBuilder.CreateIndex(
                name: "idx_tank_alarms_measured_on",
                table: "tank_alarms",
                column: "measured_on");

            migrationBuilder.CreateIndex(
                name: "idx_sensors_sensor_number",
                table: "sensors",
                column: "sensor_number");

            migrationBuilder.CreateIndex(
                name: "idx_sensor_alarms_measured_on",
                table: "sensor_alarms",
                column: "measured_on");

            migrationBuilder.CreateIndex(
                name: "idx_measurements_measured_on",
                table: "measurements",
                column: "measured_on");

            // Indexes leakages.id, which is also the table's key in the target model, under the
            // name idx_leakages_id.
            migrationBuilder.CreateIndex(
                name: "idx_leakages_id",
                table: "leakages",
                column: "id");

            // file_records gets its first index here, on file_record_id, matching
            // idx_file_records_file_record_id in the target model.
            migrationBuilder.CreateIndex(
                name: "idx_file_records_file_record_id",
                table: "file_records",
                column: "file_record_id");
        }

        /// <summary>
        /// Reverses Up. It drops the indexes Up created, then recreates every index Up dropped,
        /// each with its original name and column.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The set dropped here must stay the same as the set created at the end of Up. If an
            // index is added to Up but not here, reverting leaves it behind.
            migrationBuilder.DropIndex(
                name: "idx_tanks_tank_number",
                table: "tanks");

            migrationBuilder.DropIndex(
                name: "idx_tank_alarms_measured_on",
                table: "tank_alarms");

            migrationBuilder.DropIndex(
                name: "idx_sensors_sensor_number",
                table: "sensors");

            migrationBuilder.DropIndex(
                name: "idx_sensor_alarms_measured_on",
                table: "sensor_alarms");

            migrationBuilder.DropIndex(
                name: "idx_measurements_measured_on",
                table: "measurements");

            migrationBuilder.DropIndex(
                name: "idx_leakages_id",
                table: "leakages");

            migrationBuilder.DropIndex(
                name: "idx_file_records_file_record_id",
                table: "file_records");

            // Rebuilds the single-column deleted_at indexes with the same names Up removed, so a
            // later reapplication of Up finds them again.
            migrationBuilder.CreateIndex(
                name: "idx_tanks_deleted_at",
                table: "tanks",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_tank_groups_deleted_at",
                table: "tank_groups",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_tank_alarms_deleted_at",
                table: "tank_alarms",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_settings_deleted_at",
                table: "settings",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_sales_deleted_at",
                table: "sales",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_relays_deleted_at",
                table: "relays",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_options_deleted_at",
                table: "options",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_notifications_deleted_at",
                table: "notifications",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_measurements_deleted_at",
                table: "measurements",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_measurements_eltano",
                table: "measurements",
                column: "id");

            // Restores the measurements tank_number index that Up removed without a replacement.
            migrationBuilder.CreateIndex(
                name: "idx_measurements_tank_number",
                table: "measurements",
                column: "tank_number");

            migrationBuilder.CreateIndex(
                name: "idx_leakages_deleted_at",
                table: "leakages",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_deliveries_deleted_at",
                table: "deliveries",
                column: "deleted_at");

            migrationBuilder.CreateIndex(
                name: "idx_contacts_deleted_at",
                table: "contacts",
                column: "deleted_at");
        }
    }
}
