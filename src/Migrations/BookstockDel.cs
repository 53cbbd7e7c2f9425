/*
 * An Entity Framework Core migration for the DataContext model that adds six nullable double
 * columns to the deliveries table and removes them again on rollback. The Migration attribute's
 * identifier sets where it falls in the ordered migration history, and Up and Down are run by the
 * migration tooling rather than called directly.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;


#nullable disable
namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20240423081153_BookstockDel")]
    public partial class BookstockDel : Migration
    {
        /// <summary>
        /// Applies the schema change by adding each column to deliveries in turn, one AddColumn
        /// call per column.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column is nullable, so existing delivery rows simply hold NULL and the
            // migration needs no default value to run on a populated table.
            migrationBuilder.AddColumn<double>(
                name: "bookstock",
                table: "deliveries",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "bookstock_base_density",
                table: "deliveries",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "bookstock_density",
                table: "deliveries",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "bookstock_temperature",
                table: "deliveries",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "bookstock_volume_comp",
                table: "deliveries",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "pump_sales_comp",
                table: "deliveries",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by dropping the same six columns, which discards any values stored in them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "bookstock",
                table: "deliveries");

            migrationBuilder.DropColumn(
                name: "bookstock_base_density",
                table: "deliveries");

            migrationBuilder.DropColumn(
                name: "bookstock_density",
                table: "deliveries");

            migrationBuilder.DropColumn(
                name: "bookstock_temperature",
                table: "deliveries");

            migrationBuilder.DropColumn(
                name: "bookstock_volume_comp",
                table: "deliveries");

            migrationBuilder.DropColumn(
                name: "pump_sales_comp",
                table: "deliveries");
        }
    }
}
