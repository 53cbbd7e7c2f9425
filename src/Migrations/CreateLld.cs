using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20210724222910_CreateLld")]
    public partial class CreateLld : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Added as nullable because relays may already hold rows; each existing relay gets
            // NULL here instead of needing a default value.
            migrationBuilder.AddColumn<long>(name: "lld_id", table: "relays", nullable: true);

            migrationBuilder.AddColumn<long>(name: "sensor_id", table: "relays", nullable: true);

            // Nullable for the same reason: existing hose mappings get NULL until an input address
            // and position are set.
            migrationBuilder.AddColumn<long>(name: "lim_input_address", table: "hose_maps", nullable: true);
            migrationBuilder.AddColumn<long>(name: "lim_input_position", table: "hose_maps", nullable: true);

            // relay_id, terminal_id and sensor_id are plain columns with no foreign key declared,
            // so the database does not check that they point at existing rows.
            migrationBuilder.CreateTable(
                name: "llds",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    enter_time = table.Column<DateTime>(type: "datetime", nullable: true),
                    exit_time = table.Column<DateTime>(type: "datetime", nullable: true),
                    leave_time = table.Column<DateTime>(type: "datetime", nullable: true),
                    lld_number = table.Column<long>(nullable: true),
                    problem_text = table.Column<string>(type: "varchar(255)", nullable: true),
                    problem_time = table.Column<bool>(type: "bool", nullable: false),
                    mes_relay_adr = table.Column<long>(nullable: true),
                    lim_relay_adr = table.Column<long>(nullable: true),
                    fill_time = table.Column<long>(nullable: true),
                    fill_delta = table.Column<long>(nullable: true),
                    fill_max = table.Column<long>(nullable: true),
                    fill_duration = table.Column<double>(nullable: true),
                    fill_target = table.Column<double>(nullable: true),
                    fill_steps = table.Column<double>(nullable: true),
                    in_volume = table.Column<double>(nullable: true),
                    out_volume = table.Column<double>(nullable: true),
                    fill_num = table.Column<double>(nullable: true),
                    fill_rate = table.Column<double>(nullable: true),
                    json_file_name = table.Column<long>(nullable: true),
                    csv_file_name = table.Column<long>(nullable: true),
                    masked = table.Column<bool>(type: "bool", nullable: false),
                    relay_id = table.Column<long>(nullable: true),
                    terminal_id = table.Column<long>(nullable: true),
                    sensor_id = table.Column<long>(nullable: true)
                },
                constraints: table =>
                {
                    // With the Sqlite:Autoincrement annotation, SQLite does not reuse ids of
                    // deleted rows.
                    table.PrimaryKey("PK_llds", x => x.id);
                });

            // Non-unique index on a nullable column, so several rows may share an lld_number or
            // leave it NULL; it speeds lookups by event number without enforcing uniqueness.
            migrationBuilder.CreateIndex(
                name: "idx_llds_lld_number",
                table: "llds",
                column: "lld_number");
        }
    }
}
