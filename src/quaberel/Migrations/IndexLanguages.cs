/*
 * Creates two tables in a SQLite database and removes them on rollback. Up builds dictionaries
 * with an auto-incrementing id, a required integer type and twenty-four nullable varchar(255)
 * columns lang0 to lang23, then builds languages with id, language, code and a required integer
 * enabled, and finally indexes dictionaries on lang0 and on type. Down drops both tables. Any
 * column change here must match the target model that BuildTargetModel describes for the same
 * partial class.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace quaberel.Migrations
{
    public partial class IndexLanguages : Migration
    {
        /// <summary>
        /// Runs as one forward step, so each table and index must not already exist under these
        /// names.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every lang column is nullable, so a row may fill only some of the twenty-four slots;
            // only id and type must always have a value.
            migrationBuilder.CreateTable(
                name: "dictionaries",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    type = table.Column<long>(type: "INTEGER", nullable: false),
                    lang0 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang1 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang2 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang3 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang4 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang5 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang6 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang7 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang8 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang9 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang10 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang11 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang12 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang13 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang14 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang15 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang16 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang17 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang18 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang19 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang20 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang21 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang22 = table.Column<string>(type: "varchar(255)", nullable: true),
                    lang23 = table.Column<string>(type: "varchar(255)", nullable: true)
                },
                constraints: table =>
                {
                    // The key on id is what the Sqlite:Autoincrement annotation attaches to, so
                    // new rows get ids that SQLite assigns.
                    table.PrimaryKey("PK_dictionaries", x => x.id);
                });

            // No foreign key links languages to dictionaries, so the two tables could be created
            // in either order.
            migrationBuilder.CreateTable(
                name: "languages",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    language = table.Column<string>(type: "varchar(255)", nullable: true),
                    code = table.Column<string>(type: "varchar(255)", nullable: true),
                    enabled = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_languages", x => x.id);
                });

            // Indexes come after the tables they name; creating one before dictionaries exists
            // would fail.
            migrationBuilder.CreateIndex(
                name: "idx_dictionaries_lang0",
                table: "dictionaries",
                column: "lang0");

            // A plain non-unique index, so many rows may share one type value.
            migrationBuilder.CreateIndex(
                name: "idx_dictionaries_type",
                table: "dictionaries",
                column: "type");
        }

        /// <summary>
        /// Undoes Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // SQLite drops a table's indexes with it, so no separate DropIndex calls are needed
            // for lang0 or type.
            migrationBuilder.DropTable(
                name: "dictionaries");

            // Without foreign keys, dropping the two tables in either order works.
            migrationBuilder.DropTable(
                name: "languages");
        }
    }
}
