/*
 * Applies one schema step through Entity Framework Core's migration builder. It adds a required
 * db_record_type column to file_records, then creates the sensor_alarms table and its two indexes.
 * Down undoes the same changes in reverse order. The attributes bind the migration to DataContext
 * and give it the id that orders it among the other migrations. The partial Designer half records
 * the full model that results from this step.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20201011221924_AddSensorAlarms")]
    public partial class AddSensorAlarms : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is not nullable, so existing rows need a value; each one gets 0.
            migrationBuilder.AddColumn<long>(
                name: "db_record_type",
                table: "file_records",
                nullable: false,
                defaultValue: 0L);

            // Only sensor_status_set and sensor_status_clear are required here; every other data
            // column accepts null. The id column autoincrements under SQLite.
            migrationBuilder.CreateTable(
                name: "sensor_alarms",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    sensor_number = table.Column<long>(nullable: true),
                    measured_on = table.Column<long>(type: "bigint", nullable: true),
                    product_level = table.Column<double>(nullable: true),
                    water_level = table.Column<double>(nullable: true),
                    sensor_value = table.Column<double>(nullable: true),
                    sensor_status = table.Column<long>(nullable: true),
                    eltano_on = table.Column<long>(type: "bigint", nullable: true),
                    ack_status = table.Column<long>(nullable: true),
                    sensor_status_set = table.Column<long>(nullable: false),
                    sensor_status_clear = table.Column<long>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_sensor_alarms", x => x.id);
                });

            // This index is on id, matching the Designer's HasIndex("Id") name.
            migrationBuilder.CreateIndex(
                name: "idx_sensor_alarms_eltano",
                table: "sensor_alarms",
                column: "id");

            migrationBuilder.CreateIndex(
                name: "idx_sensor_alarms_sensor_number",
                table: "sensor_alarms",
                column: "sensor_number");
        }

        /// <summary>
        /// The table is dropped first and the file_records column last, the reverse of Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "sensor_alarms");

            migrationBuilder.DropColumn(
                name: "db_record_type",
                table: "file_records");
        }
    }
}
