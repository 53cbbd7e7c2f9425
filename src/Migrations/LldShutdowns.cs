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
            // key; the application must tolerate missing times, line and users. User and line
            // columns are plain integers with no foreign keys, so deleting a user or line leaves
            // these values dangling.
            migrationBuilder.CreateTable(
                name: "lld_shutdowns",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    OfflineFromDateTime = table.Column<DateTime>(type: "datetime", nullable: true),
                    OfflineToDateTime = table.Column<DateTime>(type: "datetime", nullable: true),
                    ActualOfflineToDateTime = table.Column<DateTime>(type: "datetime", nullable: true),
                    ConnectUser = table.Column<long>(nullable: true),
                    DisconnectUser = table.Column<long>(nullable: true),
                    Line = table.Column<long>(nullable: true),
                    CreatedUser = table.Column<long>(nullable: true),
                    EditedUser = table.Column<long>(nullable: true),
                    CreatedTimestamp = table.Column<long>(nullable: true)
                },
                constraints: table =>
                {
                    // The id uses SQLite autoincrement, so deleted ids are not reused.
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
