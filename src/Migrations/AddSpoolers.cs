/*
 * Applies an Entity Framework Core schema change: Up creates the spoolers table, and Down drops it
 * so that rolling back returns the schema to its earlier state.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class AddSpoolers : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Sqlite:Autoincrement annotation has SQLite generate id values. Only id, valid
            // and method reject nulls, so rows may omit the timestamps, email, subject and body.
            migrationBuilder.CreateTable(
                name: "spoolers",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<System.DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<System.DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<System.DateTime>(type: "datetime", nullable: true),
                    valid = table.Column<long>(type: "bigint", nullable: false),
                    method = table.Column<long>(nullable: false),
                    email = table.Column<string>(type: "varchar(255)", nullable: true),
                    subject = table.Column<string>(type: "varchar(255)", nullable: true),
                    body = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The single-column primary key on id, named PK_spoolers, makes each id
                    // unique.
                    table.PrimaryKey("PK_spoolers", x => x.id);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every stored row with it, so rolling back loses data.
            migrationBuilder.DropTable(
                name: "spoolers");
        }
    }
}
