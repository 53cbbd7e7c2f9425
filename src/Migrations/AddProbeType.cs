/*
 * EF Core migration that renames one option description in the options table with raw SQL;
 * reverting it leaves the new text in place.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Valdelio.Migrations
{
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20220901154510_AddProbeType")]
    public partial class AddProbeType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Without % or _ wildcards, LIKE matches only the exact text 'XMT/XSI'.
            migrationBuilder.Sql("UPDATE options SET description = 'XMT/XSI/DMP STD' WHERE description LIKE 'XMT/XSI';");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
