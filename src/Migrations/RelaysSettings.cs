/*
 * Moves relay settings into their own relays_settings table, filled with one row per distinct
 * combination of relay_number, internal and external_OM4 found in relays. Up creates the table,
 * copies those combinations with fixed defaults, then stamps the copied rows' timestamps, so the
 * copy must run before the stamping. Down drops the table, leaving relays as it was.
 */
using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20240624053929_RelaysSettings")]
    public partial class RelaysSettings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "relays_settings",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    relay_number = table.Column<long>(nullable: false),
                    @internal = table.Column<bool>(type: "bool", name: "internal", nullable: false),
                    external_OM4 = table.Column<bool>(type: "bool", nullable: false),
                    off_at_event_end = table.Column<bool>(type: "bool", nullable: false),
                    invert_polarity = table.Column<bool>(type: "bool", nullable: true),
                    auto_reset_time = table.Column<long>(nullable: false)
                },
                constraints: table =>
                {
                    // The insert below omits id, so each copied row takes its key from the
                    // autoincrement column.
                    table.PrimaryKey("PK_relays_settings", x => x.id);
                });

            // Distinct applies to the whole triple, so relays rows (1, true, false), (1, true,
            // false) and (1, false, false) give two settings rows. Each copied row gets
            // off_at_event_end true, invert_polarity false and auto_reset_time 0.
            migrationBuilder.Sql(
                @"insert into relays_settings (relay_number, internal, external_OM4, off_at_event_end, invert_polarity, auto_reset_time)
                    select distinct relay_number, internal, external_OM4, true, false, 0 from relays;");

            // The insert leaves created_at null, so this stamps every copied row with SQLite's
            // current time.
            migrationBuilder.Sql( "UPDATE relays_settings SET created_at = datetime(), updated_at=datetime()  WHERE created_at is null;");

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "relays_settings");
        }
    }
}
