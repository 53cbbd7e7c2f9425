/*
 * Entity Framework Core migration: Up renames two bookstock columns of the deliveries table with
 * raw SQL and empties the renamed volume column, while Down drops the renamed columns and re-adds
 * the original two as nullable REAL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20240426074517_BookstockDelFix")]
    public partial class BookstockDelFix : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A raw SQL rename keeps each column's existing data in place.
            migrationBuilder.Sql("ALTER TABLE deliveries RENAME COLUMN bookstock TO bookstock_volume");
            migrationBuilder.Sql("ALTER TABLE deliveries RENAME COLUMN bookstock_base_density TO bookstock_density_temp");
            // Every old bookstock value is discarded, so only the density values survive Up.
            migrationBuilder.Sql("update deliveries set bookstock_volume = null;");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down does not rename back: it drops both columns and recreates them empty, so their
            // values are lost.
            migrationBuilder.DropColumn(
                name: "bookstock_density_temp",
                table: "deliveries");

            migrationBuilder.DropColumn(
                name: "bookstock_volume",
                table: "deliveries");

            migrationBuilder.AddColumn<double>(
                name: "bookstock",
                table: "deliveries",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "bookstock_base_density",
                table: "deliveries",
                type: "REAL",
                nullable: true);
        }
    }
}
