using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20220510142133_LldShutdowns")]
    public partial class LldShutdowns : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column except id is nullable, so a shutdown row can be inserted with only its
            // key. lld_id is a plain integer with no foreign key, so deleting a line leak detector
            // leaves its value dangling.
            migrationBuilder.CreateTable(
                name: "lld_shutdowns",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    action_delay = table.Column<long>(type: "INTEGER", nullable: true),
                    action_type = table.Column<long>(type: "INTEGER", nullable: true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    device_number = table.Column<long>(type: "INTEGER", nullable: true),
                    device_type = table.Column<long>(type: "INTEGER", nullable: true),
                    lld_id = table.Column<long>(type: "INTEGER", nullable: true),
                    trigger_status = table.Column<long>(type: "INTEGER", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_lld_shutdowns", x => x.id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every recorded shutdown; rolling back loses data.
            migrationBuilder.DropTable(
                name: "lld_shutdowns");
        }
    }
}
