/*
 * Extends a SQLite database's schema through Entity Framework Core. Up adds seven nullable REAL
 * columns to the detections table and creates a new thermistor_measurements table. Down removes
 * all of them again. The DbContext attribute ties the migration to DataContext, and the Migration
 * attribute's identifier sets its place in the order migrations are applied. The two methods share
 * no state, and Down undoes exactly what Up adds, so any column or table added here needs a
 * matching drop below.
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
    [Migration("20230417101059_DetectionAndThermistors")]
    public partial class DetectionAndThermistors : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each new column is nullable so rows already in detections can take NULL when the
            // column appears; a non-nullable column would need a default value to fill those rows.
            migrationBuilder.AddColumn<double>(
                name: "coeff_A",
                table: "detections",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "coeff_B",
                table: "detections",
                type: "REAL",
                nullable: true);

            // Positions th1 to th5 line up with th1_temperature to th5_temperature in
            // thermistor_measurements, one per sensor.
            migrationBuilder.AddColumn<double>(
                name: "th1_position",
                table: "detections",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "th2_position",
                table: "detections",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "th3_position",
                table: "detections",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "th4_position",
                table: "detections",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "th5_position",
                table: "detections",
                type: "REAL",
                nullable: true);

            // measurements_id is a plain nullable integer with no foreign key, so readings can
            // outlive their measurement and nothing cascades on delete.
            migrationBuilder.CreateTable(
                name: "thermistor_measurements",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    measurements_id = table.Column<long>(type: "INTEGER", nullable: true),
                    th1_temperature = table.Column<double>(type: "REAL", nullable: true),
                    th2_temperature = table.Column<double>(type: "REAL", nullable: true),
                    th3_temperature = table.Column<double>(type: "REAL", nullable: true),
                    th4_temperature = table.Column<double>(type: "REAL", nullable: true),
                    th5_temperature = table.Column<double>(type: "REAL", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table =>
                {
                    // id is the only key. With the Autoincrement annotation, SQLite declares it
                    // AUTOINCREMENT, so ids of deleted rows are not handed out again.
                    table.PrimaryKey("PK_thermistor_measurements", x => x.id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the table first, reversing Up's order. Rolling back discards every stored
            // thermistor reading and all values held in the seven detection columns.
            migrationBuilder.DropTable(
                name: "thermistor_measurements");

            migrationBuilder.DropColumn(
                name: "coeff_A",
                table: "detections");

            migrationBuilder.DropColumn(
                name: "coeff_B",
                table: "detections");

            migrationBuilder.DropColumn(
                name: "th1_position",
                table: "detections");

            migrationBuilder.DropColumn(
                name: "th2_position",
                table: "detections");

            migrationBuilder.DropColumn(
                name: "th3_position",
                table: "detections");

            migrationBuilder.DropColumn(
                name: "th4_position",
                table: "detections");

            // The drops name the same seven columns Up adds; a column added in Up but left out
            // here would survive a rollback.
            migrationBuilder.DropColumn(
                name: "th5_position",
                table: "detections");
        }
    }
}
