/*
 * Entity Framework Core migration that adds one row to the options table's protocols group with
 * raw SQL, and removes it on rollback. The group and order columns are double-quoted because both
 * are SQL reserved words.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <summary>
    /// Add TLS Passport POS Protocol (value_int = 6, order = 5)
    /// </summary>
    [DbContext(typeof(DataContext))]
    [Migration("20260120130912_TlsPassportPosProtocol")]
    public partial class TlsPassportPosProtocol : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Add TLS Passport POS Protocol option
            migrationBuilder.Sql("INSERT INTO options (created_at, updated_at, \"group\", \"order\", value_int, description)\n                    VALUES('2026-01-20 00:00:00', '2026-01-20 00:00:00', 'protocols', 5, 6, 'TLS Passport');");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on group and value_int only, so every protocols row holding value_int 6 is
            // deleted, including any that this migration did not insert.
            migrationBuilder.Sql("DELETE FROM options WHERE \"group\" = 'protocols' AND value_int = 6;");
        }
    }
}
