/*
 * An Entity Framework Core migration that, when applied to a DataContext database, sets the
 * color_key column of product_types rows through raw SQL, choosing each value by the row's Key.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20240409122123_ProductColorKeyUpdate")]
    public partial class ProductColorKeyUpdate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each statement sets color_key (a value from 0 to 4) for exactly one Key from 0 to
            // 21, and several keys share a value: keys 3 to 6 and key 17 all get 2. Rows whose Key
            // falls outside 0–21 keep their current color_key, and a Key with no matching row
            // simply updates nothing. The brackets quote the column name Key as an identifier. All
            // statements are passed in a single Sql call.
            migrationBuilder.Sql(@"UPDATE product_types SET color_key = 0 WHERE [Key] = 0;
                  UPDATE product_types SET color_key = 1 WHERE [Key] = 1;
                  UPDATE product_types SET color_key = 2 WHERE [Key] = 2;
                  UPDATE product_types SET color_key = 2 WHERE [Key] = 3;
                  UPDATE product_types SET color_key = 2 WHERE [Key] = 4;
                  UPDATE product_types SET color_key = 2 WHERE [Key] = 5;
                  UPDATE product_types SET color_key = 2 WHERE [Key] = 6;
                  UPDATE product_types SET color_key = 3 WHERE [Key] = 7;
                  UPDATE product_types SET color_key = 3 WHERE [Key] = 8;
                  UPDATE product_types SET color_key = 1 WHERE [Key] = 9;
                  UPDATE product_types SET color_key = 4 WHERE [Key] = 10;
                  UPDATE product_types SET color_key = 4 WHERE [Key] = 11;
                  UPDATE product_types SET color_key = 4 WHERE [Key] = 12;
                  UPDATE product_types SET color_key = 4 WHERE [Key] = 13;
                  UPDATE product_types SET color_key = 4 WHERE [Key] = 14;
                  UPDATE product_types SET color_key = 4 WHERE [Key] = 15;
                  UPDATE product_types SET color_key = 4 WHERE [Key] = 16;
                  UPDATE product_types SET color_key = 2 WHERE [Key] = 17;
                  UPDATE product_types SET color_key = 1 WHERE [Key] = 18;
                  UPDATE product_types SET color_key = 0 WHERE [Key] = 19;
                  UPDATE product_types SET color_key = 0 WHERE [Key] = 20;
                  UPDATE product_types SET color_key = 1 WHERE [Key] = 21;");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
