/*
 * Registers a "Chemicals" product type with key 22 by inserting a display option in the
 * producttype group and a matching product_types row. Down deletes both rows.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20240411143526_AddProductChemicals")]
    public partial class AddProductChemicals : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both order and value_int are 22, matching the product type key, and Down finds this
            // row by value_int. The words group and order are quoted because they are SQL
            // keywords.
            migrationBuilder.Sql(@"INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2024-04-11 00:00:00', '2024-04-11 00:00:00', 'producttype', 22, 22, 'Chemicals');");

            // The key 22 here must equal the option's value_int so the two rows stay paired.
            migrationBuilder.Sql(@"INSERT INTO product_types (key, name, gilbarco_code, coeff_comp, base_density, thermal_algorithm)
                    VALUES(22, 'Chemicals', 3, 0.0005, 640.0, 1);");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows are removed in the reverse order of Up, product type first.
            migrationBuilder.Sql(@"DELETE FROM product_types WHERE key = 22;
                DELETE FROM options WHERE ""group"" = 'producttype' AND value_int = 22;");
        }
    }
}
