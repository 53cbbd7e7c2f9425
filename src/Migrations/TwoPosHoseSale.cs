/*
 * Schema migration that adds a pos_number column to sales, and adds pos_number plus two optional
 * line number columns to hose_maps. Down drops the same four columns to restore the earlier
 * schema. EF Core ties the migration to DataContext through its attributes.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20250415055709_TwoPosHoseSale")]
    public partial class TwoPosHoseSale : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing sales rows need a value, and the default of
            // 1 fills them when the column is added.
            migrationBuilder.AddColumn<long>(
                name: "pos_number",
                table: "sales",
                type: "INTEGER",
                nullable: false,
                defaultValue: 1L);

            // The column is nullable with no default, so existing hose_maps rows get null in both
            // line number columns.
            migrationBuilder.AddColumn<long>(
                name: "line_number_1",
                table: "hose_maps",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "line_number_2",
                table: "hose_maps",
                type: "INTEGER",
                nullable: true);

            // The default of 1 matches the sales column, so existing hose maps and sales start
            // with the same pos_number value.
            migrationBuilder.AddColumn<long>(
                name: "pos_number",
                table: "hose_maps",
                type: "INTEGER",
                nullable: false,
                defaultValue: 1L);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any pos_number values written since Up ran. Reapplying
            // Up would only refill the default of 1.
            migrationBuilder.DropColumn(
                name: "pos_number",
                table: "sales");

            migrationBuilder.DropColumn(
                name: "line_number_1",
                table: "hose_maps");

            migrationBuilder.DropColumn(
                name: "line_number_2",
                table: "hose_maps");

            migrationBuilder.DropColumn(
                name: "pos_number",
                table: "hose_maps");
        }
    }
}
