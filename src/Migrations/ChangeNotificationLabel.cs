/*
 * Entity Framework Core migration that renames one notification row with raw SQL; its Down step is
 * empty, so rolling back leaves the new name in place.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20231113132634_ChangeNotificationLabel")]
    public partial class ChangeNotificationLabel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Brackets quote the key column name; only rows whose key is 3 change, and if none
            // match the update does nothing.
            migrationBuilder.Sql("UPDATE notifications SET name = 'Tank leak' WHERE [key] = 3;");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
