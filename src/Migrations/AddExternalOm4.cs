/*
 * Adds a required boolean column named external_OM4 to the relays table for DataContext, and
 * removes it when the migration is rolled back.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20220908095342_AddExternalOm4")]
    public partial class AddExternalOm4 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows need the false default to satisfy
            // the constraint.
            migrationBuilder.AddColumn<bool>(
                name: "external_OM4",
                table: "relays",
                type: "bool",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so running Up again resets every row
            // to false.
            migrationBuilder.DropColumn(
                name: "external_OM4",
                table: "relays");
        }
    }
}
