/*
 * An Entity Framework Core migration: Up creates the file_records table with an autoincrementing
 * SQLite key and four non-null columns, and Down drops that table to reverse Up.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class AddFileRecordsTable : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "file_records",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    file_record_id = table.Column<long>(nullable: false),
                    db_record_id = table.Column<long>(nullable: false),
                    file_type = table.Column<long>(nullable: false),
                    updated = table.Column<bool>(type: "bool", nullable: false)
                },
                constraints: table =>
                {
                    // Only id is keyed; no unique or foreign-key constraint covers the other id
                    // columns, so duplicate pairs are accepted.
                    table.PrimaryKey("PK_file_records", x => x.id);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored row along with the table.
            migrationBuilder.DropTable(
                name: "file_records");
        }
    }
}
