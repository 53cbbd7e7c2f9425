/*
 * Entity Framework Core migration for the SQLite schema of DataContext. It adds a nullable
 * auto_leak_test_type column to leakages and creates two new tables, sld_counters and
 * sld_leakages_details, each keyed by an autoincrement id with every other column nullable. It
 * ends by setting auto_leak_test_type to 0 on existing leakages rows that hold NULL. The steps
 * must keep this order, because the UPDATE can only run once the column exists.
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
    [Migration("20230622100909_SldLeakages")]
    public partial class SldLeakages : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is added as nullable with no default, so rows already in leakages receive
            // NULL here and are only filled by the UPDATE at the end of Up. The long type is
            // mapped to the provider's integer column type.
            migrationBuilder.AddColumn<long>(
                name: "auto_leak_test_type",
                table: "leakages",
                nullable: true);

            // tank_number is a plain value with no foreign key, so nothing here stops a row from
            // pointing at a missing tank.
            migrationBuilder.CreateTable(
                name: "sld_counters",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    tank_number = table.Column<long>(type: "INTEGER", nullable: true),
                    time = table.Column<long>(type: "INTEGER", nullable: true),
                    type = table.Column<long>(type: "INTEGER", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    value = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key on id is the table's only constraint. Together with the
                    // Sqlite:Autoincrement annotation, SQLite generates each id and does not hand
                    // out again the id of a deleted row. Because every other column is nullable, a
                    // row can be stored with only its generated id.
                    table.PrimaryKey("PK_sld_counters", x => x.id);
                });

            // leakages_id is a plain value with no foreign key; the statistics of one test are
            // columns, not rows.
            migrationBuilder.CreateTable(
                name: "sld_leakages_details",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    avr_height = table.Column<double>(type: "REAL", nullable: true),
                    avr_ht = table.Column<double>(type: "REAL", nullable: true),
                    avr_mn = table.Column<double>(type: "REAL", nullable: true),
                    avr_temp = table.Column<double>(type: "REAL", nullable: true),
                    avr_temp_seg = table.Column<double>(type: "REAL", nullable: true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    daily_throughput = table.Column<double>(type: "REAL", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    delivery_ratio = table.Column<double>(type: "REAL", nullable: true),
                    evaporation = table.Column<double>(type: "REAL", nullable: true),
                    invalid_segments = table.Column<long>(type: "INTEGER", nullable: true),
                    leakages_id = table.Column<long>(type: "INTEGER", nullable: true),
                    max_height = table.Column<double>(type: "REAL", nullable: true),
                    max_ht = table.Column<double>(type: "REAL", nullable: true),
                    max_length = table.Column<long>(type: "INTEGER", nullable: true),
                    max_mn = table.Column<double>(type: "REAL", nullable: true),
                    max_temp = table.Column<double>(type: "REAL", nullable: true),
                    max_temp_seg = table.Column<double>(type: "REAL", nullable: true),
                    min_height = table.Column<double>(type: "REAL", nullable: true),
                    min_ht = table.Column<double>(type: "REAL", nullable: true),
                    min_length = table.Column<long>(type: "INTEGER", nullable: true),
                    min_mn = table.Column<double>(type: "REAL", nullable: true),
                    min_temp = table.Column<double>(type: "REAL", nullable: true),
                    min_temp_seg = table.Column<double>(type: "REAL", nullable: true),
                    tank_number = table.Column<long>(type: "INTEGER", nullable: true),
                    total_time = table.Column<long>(type: "INTEGER", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    valid_segments = table.Column<long>(type: "INTEGER", nullable: true),
                    var_ht = table.Column<double>(type: "REAL", nullable: true),
                    var_mn = table.Column<double>(type: "REAL", nullable: true),
                    var_temp = table.Column<double>(type: "REAL", nullable: true),
                    var_temp_seg = table.Column<double>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    // As in sld_counters, the primary key is the only constraint or index. Nothing
                    // makes leakages_id unique, so several detail rows may carry the same value.
                    // Queries by leakages_id or tank_number have no index to use.
                    table.PrimaryKey("PK_sld_leakages_details", x => x.id);
                });

            // This fills the column added at the start of Up, so it must stay after that
            // AddColumn. Only rows that are NULL are changed, and each of them gets 0. Rows that
            // already hold a value keep it. The column still has no default, so rows inserted
            // later without a value remain NULL.
            migrationBuilder.Sql("UPDATE \"leakages\" SET auto_leak_test_type = 0 WHERE auto_leak_test_type IS NULL;");
        }
    }
}
