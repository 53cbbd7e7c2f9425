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
        /// Builds the lld_alarms table first, because the indexes below can only be created on a
        /// table that already exists.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only id, lld_number, code, pumping and posted_code are non-null, so every insert
            // must supply them; timing and tank readings may stay null. The Sqlite:Autoincrement
            // annotation means ids of deleted rows are not reused.
            migrationBuilder.CreateTable(
                name: "lld_alarms",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    measured_on = table.Column<DateTime>(type: "datetime", nullable: true),
                    saved_on = table.Column<DateTime>(type: "datetime", nullable: true),
                    lld_number = table.Column<long>(nullable: false),
                    eltano = table.Column<long>(type: "bigint", nullable: true),
                    gross = table.Column<double>(nullable: true),
                    net = table.Column<double>(nullable: true),
                    density = table.Column<double>(nullable: true),
                    temperature = table.Column<double>(nullable: true),
                    water = table.Column<double>(nullable: true),
                    product = table.Column<long>(nullable: true),
                    code = table.Column<long>(nullable: false),
                    codehex = table.Column<long>(type: "bigint", nullable: true),
                    prod_mask = table.Column<long>(nullable: true),
                    pumping = table.Column<long>(nullable: false),
                    posted_code = table.Column<long>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_lld_alarms", x => x.id);
                });

            migrationBuilder.CreateIndex(
                name: "idx_lld_alarms_eltano",
                table: "lld_alarms",
                column: "id",
                unique: false);

            // Not unique, since one detector number can raise many alarms.
            migrationBuilder.CreateIndex(
                name: "idx_lld_alarms_lld_number",
                table: "lld_alarms",
                column: "lld_number",
                unique: false);

            // Not unique, because several alarms may share one measurement time; rows with a null
            // measured_on are still indexed.
            migrationBuilder.CreateIndex(
                name: "idx_lld_alarms_measured_on",
                table: "lld_alarms",
                column: "measured_on",
                unique: false);
        }

        /// <summary>
        /// Dropping the table also removes its indexes in SQLite and deletes all stored alarm rows.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "lld_alarms");
        }
    }
}
