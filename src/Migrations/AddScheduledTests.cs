/*
 * Entity Framework Core migration that adds the scheduled_tests table when applied and removes it
 * when reverted. Up and Down are exact inverses, so rolling back discards every row stored in the
 * table.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Valdelio.Migrations
{
    public partial class AddScheduledTests : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Inserts must supply the four long columns, which are required. The four double
            // columns and the three datetime columns accept null.
            migrationBuilder.CreateTable(
                name: "scheduled_tests",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    DeviceType = table.Column<long>(nullable: false),
                    Number = table.Column<long>(nullable: false),
                    Time = table.Column<long>(nullable: false),
                    Type = table.Column<long>(nullable: false),
                    Param1 = table.Column<double>(nullable: true),
                    Param2 = table.Column<double>(nullable: true),
                    Param3 = table.Column<double>(nullable: true),
                    Param4 = table.Column<double>(nullable: true)
                },
                constraints: table =>
                {
                    // id is the primary key, and the SQLite autoincrement annotation lets the
                    // database assign it on insert.
                    table.PrimaryKey("PK_scheduled_tests", x => x.id);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the whole table undoes Up completely, including any data written since.
            migrationBuilder.DropTable(
                name: "scheduled_tests");
        }
    }
}
