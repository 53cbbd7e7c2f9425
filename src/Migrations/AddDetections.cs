/*
 * Creates the detections table with an autoincrementing key and a non-unique index on serial, and
 * drops the table again on rollback. EF Core calls Up when the migration is applied and Down when
 * it is reverted, so the two must stay mirror images.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class AddDetections : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column except id is nullable, so rows may be inserted with only the key filled
            // in.
            migrationBuilder.CreateTable(
                name: "detections",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    capability = table.Column<long>(nullable: true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    description = table.Column<string>(type: "varchar(255)", nullable: true),
                    device = table.Column<long>(nullable: true),
                    model = table.Column<long>(nullable: true),
                    model_name = table.Column<string>(type: "varchar(255)", nullable: true),
                    module = table.Column<long>(nullable: true),
                    module_address = table.Column<long>(nullable: true),
                    number_of_floats = table.Column<long>(nullable: true),
                    position = table.Column<long>(nullable: true),
                    probe_length = table.Column<double>(nullable: true),
                    probe_type = table.Column<long>(nullable: true),
                    serial = table.Column<string>(type: "varchar(255)", nullable: true),
                    software_version = table.Column<long>(nullable: true),
                    sub_position = table.Column<long>(nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table =>
                {
                    // The Sqlite:Autoincrement annotation on id applies only under the SQLite
                    // provider; other providers ignore it.
                    table.PrimaryKey("PK_detections", x => x.id);
                });

            // The index has no uniqueness flag, so several rows may share one serial value.
            migrationBuilder.CreateIndex(
                name: "idx_detections_serial",
                table: "detections",
                column: "serial");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes idx_detections_serial, so Down needs no separate
            // DropIndex call.
            migrationBuilder.DropTable(
                name: "detections");
        }
    }
}
