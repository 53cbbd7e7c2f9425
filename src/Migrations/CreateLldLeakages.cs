/*
 * Defines an Entity Framework Core migration that adds the lld_leakages table to the DataContext
 * database. Up creates the table with an auto-incrementing key and otherwise nullable columns,
 * then adds two indexes. Down reverses Up by dropping the table.
 */
using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20220124130842_CreateLldLeakages")]
    public partial class CreateLldLeakages : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column except id is nullable, so a row can be inserted holding only its key.
            // The two time columns are stored as bigint numbers rather than datetime.
            migrationBuilder.CreateTable(
                name: "lld_leakages",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    final_time = table.Column<long>(type: "bigint", nullable: true),
                    initial_time = table.Column<long>(type: "bigint", nullable: true),
                    rate = table.Column<double>(type: "REAL", nullable: true),
                    threshold = table.Column<double>(type: "REAL", nullable: true),
                    lld_number = table.Column<long>(type: "INTEGER", nullable: true),
                    reference_pressure = table.Column<double>(type: "REAL", nullable: true),
                    result = table.Column<long>(type: "INTEGER", nullable: true),
                    running_pressure = table.Column<double>(type: "REAL", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    user_threshold = table.Column<double>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_lld_leakages", x => x.id);
                });

            migrationBuilder.CreateIndex(
                name: "idx_lld_leakages_id",
                table: "lld_leakages",
                column: "id");

            // The lld_number index is not unique, so several rows may share the same number.
            migrationBuilder.CreateIndex(
                name: "idx_lld_leakages_lld_number",
                table: "lld_leakages",
                column: "lld_number");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes both indexes and every stored row, so no separate
            // DropIndex calls are needed.
            migrationBuilder.DropTable(
                name: "lld_leakages");
        }
    }
}
