/*
 * Renames five product-type labels by running raw SQL in an Entity Framework Core migration. Up
 * writes the same five labels to two tables, matching rows by the same numbers in each.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20230424070910_LabelsForDcd")]
    public partial class LabelsForDcd : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
           // Rows are picked by group plus order, and these identifiers are double-quoted because
           // group and order are SQL reserved words. A number with no matching row updates nothing
           // and raises no error.
           migrationBuilder.Sql(@"UPDATE ""options"" SET description = 'SDL - Diesel B100' WHERE ""group"" = 'producttype' AND ""order"" = 6;
                  UPDATE ""options"" SET description = 'SUP - Premium Gas' WHERE ""group"" = 'producttype' AND ""order"" = 15;
                  UPDATE ""options"" SET description = 'ULP - Unleaded' WHERE ""group"" = 'producttype' AND ""order"" = 16;
                  UPDATE ""options"" SET description = 'DSL - Diesel' WHERE ""group"" = 'producttype' AND ""order"" = 17;
                  UPDATE ""options"" SET description = 'ADB - AdBlue' WHERE ""group"" = 'producttype' AND ""order"" = 19;");

            // The keys here match the order values above, so both tables end with identical
            // labels.
            migrationBuilder.Sql(@"UPDATE ""product_types"" SET name = 'SDL - Diesel B100' WHERE key = 6;
                  UPDATE ""product_types"" SET name = 'SUP - Premium Gas' WHERE key = 15;
                  UPDATE ""product_types"" SET name = 'ULP - Unleaded' WHERE key = 16;
                  UPDATE ""product_types"" SET name = 'DSL - Diesel' WHERE key = 17;
                  UPDATE ""product_types"" SET name = 'ADB - AdBlue' WHERE key = 19;");

        }

        /// <summary>
        /// Nothing runs here, so rolling back leaves the new labels in place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
