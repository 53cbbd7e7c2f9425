/*
 * Adds one row to the options table when the migration is applied, in the protocols group with
 * order 4 and value_int 5, and deletes it again when the migration is reverted.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations;

/// <inheritdoc />
[DbContext(typeof(Valdelio.Dbsch.DataContext))]
[Migration("20250602081235_AddTls250Pos")]
public partial class AddTls250Pos : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // "group" and "order" are double-quoted because both are SQL keywords.
        migrationBuilder.Sql(@"INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2025-06-02 00:00:00', '2025-05-02 00:00:00', 'protocols', 4, 5, 'TLS250');");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The row is found by its group and value_int because Up keeps no key for it, so every
        // protocols row with value_int 5 is deleted, not only the one Up inserted.
        migrationBuilder.Sql(@"DELETE FROM options WHERE ""group"" = 'protocols' AND value_int = 5;");
    }
}
