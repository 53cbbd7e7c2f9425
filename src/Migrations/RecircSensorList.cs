/*
 * Moves per-tank recirculation sensors into their own table. Up creates that table with a nullable
 * link to tanks and an index on it, then renames the old per-tank address column with raw SQL.
 * Down undoes both steps.
 */
using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20250701082633_RecircSensorList")]
    public partial class RecircSensorList : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All columns but id are nullable, including tank_id, so a sensor row may belong to no
            // tank.
            migrationBuilder.CreateTable(
                name: "recirculation_sensors",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    tank_id = table.Column<long>(type: "INTEGER", nullable: true),
                    recirculation_sensors_address = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_recirculation_sensors", x => x.id);
                    // With NoAction, if SQLite enforces foreign keys, deleting a tank that sensor
                    // rows still reference is refused rather than cascaded.
                    table.ForeignKey(
                        name: "FK_recirculation_sensors_tanks_tank_id",
                        column: x => x.tank_id,
                        principalTable: "tanks",
                        principalColumn: "id",
                        onDelete: ReferentialAction.NoAction);
                });

            migrationBuilder.CreateIndex(
                name: "IX_recirculation_sensors_tank_id",
                table: "recirculation_sensors",
                column: "tank_id");
            
            // A raw rename keeps the column's existing values under the new name.
            migrationBuilder.Sql("ALTER TABLE tanks RENAME COLUMN recirculation_sensor_address TO recirculation_dump");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its index and foreign key, so neither needs its own
            // step.
            migrationBuilder.DropTable(
                name: "recirculation_sensors");
            
            // Restores the old column name, keeping the values the column holds.
            migrationBuilder.Sql("ALTER TABLE tanks RENAME COLUMN recirculation_dump TO recirculation_sensor_address");
        }
    }
}
