/*
 * An Entity Framework Core migration for DataContext that uses raw SQL to set the product_group
 * column of existing product_types rows to fixed values chosen by each row's [Key]; rolling it
 * back runs nothing.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20240410131516_ProductGroupUpdate")]
    public partial class ProductGroupUpdate : Migration
    {
        /// <summary>
        /// EF Core runs this when the migration is applied and records its id from the Migration
        /// attribute, so the same database does not run it twice.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each statement matches rows by [Key], covering keys 0 through 21. Rows with other
            // keys are untouched, and a missing key updates nothing without raising an error. The
            // square brackets quote Key as an identifier in SQL Server syntax.
            migrationBuilder.Sql(@"UPDATE product_types SET product_group = 7 WHERE [Key] = 0;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 1;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 2;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 3;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 4;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 5;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 6;
                  UPDATE product_types SET product_group = 3 WHERE [Key] = 7;
                  UPDATE product_types SET product_group = 3 WHERE [Key] = 8;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 9;
                  UPDATE product_types SET product_group = 2 WHERE [Key] = 10;
                  UPDATE product_types SET product_group = 2 WHERE [Key] = 11;
                  UPDATE product_types SET product_group = 2 WHERE [Key] = 12;
                  UPDATE product_types SET product_group = 2 WHERE [Key] = 13;
                  UPDATE product_types SET product_group = 2 WHERE [Key] = 14;
                  UPDATE product_types SET product_group = 2 WHERE [Key] = 15;
                  UPDATE product_types SET product_group = 2 WHERE [Key] = 16;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 17;
                  UPDATE product_types SET product_group = 1 WHERE [Key] = 18;
                  UPDATE product_types SET product_group = 4 WHERE [Key] = 19;
                  UPDATE product_types SET product_group = 4 WHERE [Key] = 20;
                  UPDATE product_types SET product_group = 6 WHERE [Key] = 21;");
        }

        /// <summary>
        /// This has no statements, so reverting the migration keeps the product_group values
        /// written by Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
