#pragma warning disable CS8201
#pragma warning disable CS8625

namespace Valdelio.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Valdelio.Dbsch;

    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20240118120530_SldLeakagesDiag")]
    public partial class SldLeakagesDiag : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates the table only; this class has no Down override here, so rolling back past
            // this step depends on the base Migration's Down, which drops nothing. All three
            // timestamp columns are nullable, so a record can exist with no time recorded.
            migrationBuilder.CreateTable(
                name: "sld_leakages_diagnostics",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    datetime_start = table.Column<DateTime>(type: "datetime", nullable: true),
                    datetime_end = table.Column<DateTime>(type: "datetime", nullable: true),
                    sld1_before = table.Column<long>(nullable: true),
                    sld2_before = table.Column<long>(nullable: true),
                    sld3_before = table.Column<long>(nullable: true),
                    sld4_before = table.Column<long>(nullable: true),
                    sld5_before = table.Column<int>(nullable: true),
                    sld6_before = table.Column<double>(nullable: true),
                    sld7_before = table.Column<uint>(nullable: true),
                    sld8_before = table.Column<int>(nullable: true),
                    sld9_before = table.Column<int>(nullable: true),
                    sld10_before = table.Column<double>(nullable: true),
                    sld11_before = table.Column<double>(nullable: true),
                    sld12_before = table.Column<int>(nullable: true),
                    sld13_before = table.Column<int>(nullable: true),
                    sld14_before = table.Column<double>(nullable: true),
                    sld15_before = table.Column<double>(nullable: true),
                    sld16_before = table.Column<double>(nullable: true),
                    sld17_before = table.Column<double>(nullable: true),
                    sld18_before = table.Column<double>(nullable: true),
                    sld19_before = table.Column<double>(nullable: true),
                    sld20_before = table.Column<double>(nullable: true),
                    sld21_before = table.Column<double>(nullable: true),
                    sld22_before = table.Column<double>(nullable: true),
                    sld23_before = table.Column<double>(nullable: true),
                    sld24_before = table.Column<double>(nullable: true),
                    sld25_before = table.Column<double>(nullable: true),
                    sld26_before = table.Column<double>(nullable: true),
                    sld27_before = table.Column<double>(nullable: true),
                    sld28_before = table.Column<double>(nullable: true),
                    sld29_before = table.Column<double>(nullable: true),
                    sld30_before = table.Column<double>(nullable: true),
                    sld31_before = table.Column<double>(nullable: true),
                    sld32_before = table.Column<double>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is the auto-incremented id, so SQLite assigns it on insert and, with
                    // the Autoincrement annotation, never reuses a value from a deleted row.
                    // Callers should leave id unset rather than supply their own. No other index
                    // or uniqueness rule exists, so duplicate readings for the same times are
                    // accepted. The readings mix long, int, uint and double columns; every one is
                    // nullable, so a partial diagnostic with only some values is stored as is.
                    table.PrimaryKey("PK_sld_leakages_diagnostics", x => x.id);
                });
        }
    }
}
