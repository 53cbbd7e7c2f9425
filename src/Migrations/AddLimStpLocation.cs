/*
 * Adds a nullable integer column lim_stp_location to the llds table, then sets it to 1 on rows
 * whose lim_stp_address is positive; reverting drops the column.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20241211123138_AddLimStpLocation")]
    public partial class AddLimStpLocation : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows start with no value.
            migrationBuilder.AddColumn<long>(
                name: "lim_stp_location",
                table: "llds",
                type: "INTEGER",
                nullable: true);

            // Must run after the column is added; rows whose lim_stp_address is null, zero or
            // negative stay null.
            migrationBuilder.Sql("update llds set lim_stp_location=1 where lim_stp_address>0;");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Discards every stored lim_stp_location value.
            migrationBuilder.DropColumn(
                name: "lim_stp_location",
                table: "llds");
        }
    }
}
