/*
 * Creates the shifts table, in which each row holds one set of initial and final tank readings
 * with its times, and two indexes on it, and drops the table again on rollback. Up builds the
 * table first, because both CreateIndex calls name columns that must already exist. The column
 * names, key and index names must stay in step with the designer model in the same partial class,
 * or the next generated migration will show a difference.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class AddShifts : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column except id is nullable, so a row may be stored with any reading missing.
            // The designer maps property FinalDeliveryVolume to column final_delivered_volume, so
            // names here follow the column names, not the property names.
            migrationBuilder.CreateTable(
               name: "shifts",
               columns: table => new
               {
                   id = table.Column<long>(nullable: false)
                       .Annotation("Sqlite:Autoincrement", true),
                   created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                   updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                   deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                   tank_number = table.Column<long>(nullable: true),
                   eltano_on = table.Column<long>(type: "bigint", nullable: true),
                   initial_product_volume = table.Column<double>(nullable: true),
                   initial_product_weight = table.Column<double>(nullable: true),
                   initial_product_volume_comp = table.Column<double>(nullable: true),
                   initial_product_level = table.Column<double>(nullable: true),
                   initial_water_volume = table.Column<double>(nullable: true),
                   initial_water_level = table.Column<double>(nullable: true),
                   initial_ullage = table.Column<double>(nullable: true),
                   initial_temperature = table.Column<double>(nullable: true),
                   initial_time = table.Column<long>(type: "bigint", nullable: true),
                   final_product_volume = table.Column<double>(nullable: true),
                   final_product_weight = table.Column<double>(nullable: true),
                   final_product_volume_comp = table.Column<double>(nullable: true),
                   final_delivered_volume = table.Column<double>(nullable: true),
                   final_delivered_volume_comp = table.Column<double>(nullable: true),
                   final_product_level = table.Column<double>(nullable: true),
                   final_water_volume = table.Column<double>(nullable: true),
                   final_water_level = table.Column<double>(nullable: true),
                   final_ullage = table.Column<double>(nullable: true),
                   final_temperature = table.Column<double>(nullable: true),
                   final_time = table.Column<long>(type: "bigint", nullable: true),
               },
               constraints: table =>
               {
                   // Together with the Sqlite:Autoincrement annotation, this key makes the
                   // database assign id on insert, matching ValueGeneratedOnAdd in the designer.
                   table.PrimaryKey("PK_shifts", x => x.id);
               });
            // This index covers the id column, not eltano_on. The designer model declares the
            // same index on Id, so any change here must be matched there or the next migration
            // will show a difference.
            migrationBuilder.CreateIndex(
                name: "idx_shifts_eltano",
                table: "shifts",
                column: "id");

            // The index is not unique, so many shifts may share one tank number, and rows with a
            // null tank_number are allowed.
            migrationBuilder.CreateIndex(
                name: "idx_shifts_tank_number",
                table: "shifts",
                column: "tank_number");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes both of its indexes and deletes every stored shift
            // row.
            migrationBuilder.DropTable(
                name: "shifts");
        }
    }
}
