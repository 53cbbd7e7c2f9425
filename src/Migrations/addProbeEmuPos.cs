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
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Quoted because group and order are SQL reserved words. Rows are only inserted, so
            // reapplying on a fresh database adds one more; order 3, value 4 are stored verbatim.
            migrationBuilder.Sql("INSERT INTO options (created_at, updated_at, \"group\", \"order\", value_int, description)\n                    VALUES('2023-01-02 00:00:00', '2023-01-02 00:00:00', 'protocols', 3, 4, 'Probe emulation');");
        }

        /// <summary>
        /// Empty: rolling back leaves the inserted options row in place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
