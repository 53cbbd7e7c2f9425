/*
 * Adds a single probe emulation row to the options table in the protocols group when applied, and
 * deletes it on rollback, using raw SQL only.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20230102065221_addProbeEmuPos")]
    public partial class addProbeEmuPos : Migration
    {
        /// <summary>
        /// Both timestamps are fixed literals, not the current time.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Quoted because group and order are SQL reserved words; order 3, value 4 are stored
            // verbatim.
            migrationBuilder.Sql("INSERT INTO options (created_at, updated_at, \"group\", \"order\", value_int, description)\n                    VALUES('2023-01-02 00:00:00', '2023-01-02 00:00:00', 'protocols', 3, 4, 'Probe emulation');");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on group and value_int only, so every protocols row holding 4 is removed.
            migrationBuilder.Sql("DELETE FROM options WHERE \"group\" = 'protocols' AND value_int = 4;");
        }
    }
}
