/*
 * Entity Framework Core migration that adds a nullable 64-bit "serialize" column to the "tanks"
 * table on upgrade and drops it again on rollback.
 */
#nullable disable

namespace Valdelio.Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;


/// <inheritdoc />
[DbContext(typeof(DataContext))]
[Migration("20231220072327_TankSerialize")]
public partial class TankSerialize : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is nullable, existing rows get null and no default value is needed.
        migrationBuilder.AddColumn<long>(
            name: "serialize",
            table: "tanks",
            nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back discards any values already stored in this column.
        migrationBuilder.DropColumn(
            name: "serialize",
            table: "tanks");
    }
}
