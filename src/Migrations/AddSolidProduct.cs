/*
 * Registers a product type named Solid under key 21 by adding one row to options in the
 * producttype group and one to product_types, and deletes both rows on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20230316000200_AddSolidProduct")]
    public partial class AddSolidProduct : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // group and order are double-quoted because they are SQL reserved words; value_int 21
            // is what pairs this option with the product_types key.
            migrationBuilder.Sql($@"INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2023-03-15 00:00:00', '2023-03-15 00:00:00', 'producttype', 21, 21, 'Solid');");

            // The key repeats 21 so both rows stay linked to one product type.
            migrationBuilder.Sql(@"INSERT INTO product_types (key, name, gilbarco_code, coeff_comp, base_density, thermal_algorithm)
                    VALUES(21, 'Solid', 3, 0.0, 1000.0, 1);");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes rows in reverse of insertion order; matching on group plus value_int deletes
            // every producttype option with value 21.
            migrationBuilder.Sql(@"DELETE FROM product_types WHERE key = 21;
                DELETE FROM options WHERE ""group"" = 'producttype' AND value_int = 21;");
        }
    }
}
