using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20230622100909_SldLeakages")]
    public partial class SldLeakages : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Added as nullable so SQLite can append it to a table that already holds rows without
            // rebuilding it; the UPDATE at the end of this method fills the old rows.
            migrationBuilder.AddColumn<long>(
                name: "auto_leak_test_type",
                table: "leakages",
                nullable: true);

            // Sessions are kept only as a plain sess_id value, and snapshot_id and node_id are
            // plain values too, with no foreign keys, so nothing here stops a row from pointing at
            // a missing record.
            migrationBuilder.CreateTable(
                name: "sld_counters",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    datetime_start = table.Column<DateTime>(type: "datetime", nullable: true),
                    datetime_stop = table.Column<DateTime>(type: "datetime", nullable: true),
                    type = table.Column<long>(nullable: true),
                    snapshot_id = table.Column<long>(nullable: true),
                    node_id = table.Column<long>(nullable: true),
                    sess_id = table.Column<long>(nullable: true)
                },
                constraints: table =>
                {
                    // The id is the only key and there is no unique index, so two rows with the
                    // same snapshot_id, node_id and type are both accepted.
                    table.PrimaryKey("PK_sld_counters", x => x.id);
                });

            // Holds eight per-stage columns each for dP and S plus their average and maximum, and
            // average and maximum for L; adding a stage means adding columns here, since the
            // stages are not stored as rows.
            migrationBuilder.CreateTable(
                name: "sld_leakages_details",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    datetime_start = table.Column<DateTime>(type: "datetime", nullable: true),
                    datetime_stop = table.Column<DateTime>(type: "datetime", nullable: true),
                    type = table.Column<long>(nullable: true),
                    snapshot_id = table.Column<long>(nullable: true),
                    node_id = table.Column<long>(nullable: true),
                    sess_ids = table.Column<long>(nullable: true),
                    n_phases = table.Column<long>(nullable: true),
                    n_ps = table.Column<long>(nullable: true),
                    n_pu = table.Column<long>(nullable: true),
                    dP_st1 = table.Column<double>(nullable: true),
                    dP_st2 = table.Column<double>(nullable: true),
                    dP_st3 = table.Column<double>(nullable: true),
                    dP_st4 = table.Column<double>(nullable: true),
                    dP_st5 = table.Column<double>(nullable: true),
                    dP_st6 = table.Column<double>(nullable: true),
                    dP_st7 = table.Column<double>(nullable: true),
                    dP_st8 = table.Column<double>(nullable: true),
                    dP_av = table.Column<double>(nullable: true),
                    dP_max = table.Column<double>(nullable: true),
                    S_st1 = table.Column<double>(nullable: true),
                    S_st2 = table.Column<double>(nullable: true),
                    S_st3 = table.Column<double>(nullable: true),
                    S_st4 = table.Column<double>(nullable: true),
                    S_st5 = table.Column<double>(nullable: true),
                    S_st6 = table.Column<double>(nullable: true),
                    S_st7 = table.Column<double>(nullable: true),
                    S_st8 = table.Column<double>(nullable: true),
                    S_av = table.Column<double>(nullable: true),
                    S_max = table.Column<double>(nullable: true),
                    L_av = table.Column<double>(nullable: true),
                    L_max = table.Column<double>(nullable: true)
                },
                constraints: table =>
                {
                    // As in sld_counters, only id is unique.
                    table.PrimaryKey("PK_sld_leakages_details", x => x.id);
                });

            // Runs after the column is added, so every row that existed before this migration gets
            // 0 instead of NULL; rows inserted later with no value still get NULL, because the
            // column stays nullable and has no default.
            migrationBuilder.Sql("UPDATE \"leakages\" SET auto_leak_test_type = 0 WHERE auto_leak_test_type IS NULL;");
        }
    }
}
