/*
 * An Entity Framework Core migration registered for DataContext: Up adds a nullable 64-bit column
 * to the llds table, and Down removes it again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    /// <summary>
    /// 为 llds 表添加 auto_leak_test_warning_30 列。
    /// </summary>
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20260710060807_Add3gphNoTest")]
    public partial class Add3gphNoTest : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get NULL and need no default value.
            migrationBuilder.AddColumn<long>(
                name: "auto_leak_test_warning_30",
                table: "llds",
                type: "INTEGER",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up; dropping the column discards any values stored in it.
            migrationBuilder.DropColumn(
                name: "auto_leak_test_warning_30",
                table: "llds");
        }
    }
}
