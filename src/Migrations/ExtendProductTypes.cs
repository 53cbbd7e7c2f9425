/*
 * Adds three columns to product_types, then inserts two options rows in the 'producttype' group
 * and two product types with keys 19 and 20. Down reverses this, deleting the rows first and then
 * dropping the columns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;


namespace Valdelio.Migrations {
    [DbContext(typeof(DataContext))] // Specify the DbContext type.
    [Migration("20220919212230_ExtendProductTypes")] // Specify the migration ID.
    public partial class ExtendProductTypes : Migration {
        protected override void Up(MigrationBuilder migrationBuilder) {
            // Nullable with no default, so existing rows get NULL.
            migrationBuilder.AddColumn<double>(
                name: "base_density",
                table: "product_types",
                nullable: true);

            // Existing rows receive 0 because the column is non-null.
            migrationBuilder.AddColumn<long>(
                name: "color_key",
                table: "product_types",
                nullable: false,
                defaultValue: 0L);

            // The false default means every existing product type ends up disabled after the
            // upgrade.
            migrationBuilder.AddColumn<bool>(
                name: "enabled",
                table: "product_types",
                type: "bool",
                nullable: false,
                defaultValue: false);

            // Each options row's value_int matches the product_types key inserted below, and Down
            // deletes by those values.
            migrationBuilder.Sql(@"INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2022-09-19 00:00:00', '2022-09-19 00:00:00', 'producttype', 19, 19, 'AdBlue');
                INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2022-09-19 00:00:00', '2022-09-19 00:00:00', 'producttype', 20, 20, 'DEF');");

            // These inserts leave the new columns unset, so they take the column defaults.
            migrationBuilder.Sql(@"INSERT INTO product_types (key, name, gilbarco_code, coeff_comp)
                    VALUES(19, 'AdBlue', 3, 0.00045);
                INSERT INTO product_types (key, name, gilbarco_code, coeff_comp)
                    VALUES(20, 'DEF', 3, 0.00045);");
        }

        protected override void Down(MigrationBuilder migrationBuilder) {
            // The row deletions rely on the same keys 19 and 20 used in Up.
            migrationBuilder.Sql(@"DELETE FROM product_types WHERE key IN (19, 20);
                DELETE FROM options WHERE ""group"" = 'producttype' AND value_int IN (19, 20);");

            migrationBuilder.DropColumn(name: "base_density", table: "product_types");
            migrationBuilder.DropColumn(name: "color_key", table: "product_types");
            migrationBuilder.DropColumn(name: "enabled", table: "product_types");
        }
    }
}
