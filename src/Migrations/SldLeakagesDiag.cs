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
            // Creates the table only; Down (SldLeakagesDiag.Down.cs) drops it. The timestamp columns
            // are nullable, so a record can exist with no time recorded.
            migrationBuilder.CreateTable(
                name: "sld_leakages_diagnostics",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    tank_number = table.Column<long>(type: "INTEGER", nullable: true),
                    initial_time = table.Column<long>(type: "INTEGER", nullable: true),
                    end_time = table.Column<long>(type: "INTEGER", nullable: true),
                    duration = table.Column<long>(type: "INTEGER", nullable: true),
                    result = table.Column<int>(type: "INTEGER", nullable: true),
                    calculated_leak_rate = table.Column<double>(type: "REAL", nullable: true),
                    valid_segments = table.Column<uint>(type: "INTEGER", nullable: true),
                    invalid_segments = table.Column<int>(type: "INTEGER", nullable: true),
                    acc_segment_time = table.Column<int>(type: "INTEGER", nullable: true),
                    throughput = table.Column<double>(type: "REAL", nullable: true),
                    delivery_frequency = table.Column<double>(type: "REAL", nullable: true),
                    min_segment_len = table.Column<int>(type: "INTEGER", nullable: true),
                    max_segment_len = table.Column<int>(type: "INTEGER", nullable: true),
                    min_product_height = table.Column<double>(type: "REAL", nullable: true),
                    max_product_height = table.Column<double>(type: "REAL", nullable: true),
                    avg_product_height = table.Column<double>(type: "REAL", nullable: true),
                    min_segment_temp = table.Column<double>(type: "REAL", nullable: true),
                    max_segment_temp = table.Column<double>(type: "REAL", nullable: true),
                    avg_segment_temp = table.Column<double>(type: "REAL", nullable: true),
                    var_segment_temp = table.Column<double>(type: "REAL", nullable: true),
                    min_product_temp = table.Column<double>(type: "REAL", nullable: true),
                    max_product_temp = table.Column<double>(type: "REAL", nullable: true),
                    avg_product_temp = table.Column<double>(type: "REAL", nullable: true),
                    var_product_temp = table.Column<double>(type: "REAL", nullable: true),
                    min_ht = table.Column<double>(type: "REAL", nullable: true),
                    max_ht = table.Column<double>(type: "REAL", nullable: true),
                    avg_ht = table.Column<double>(type: "REAL", nullable: true),
                    var_ht = table.Column<double>(type: "REAL", nullable: true),
                    min_mn = table.Column<double>(type: "REAL", nullable: true),
                    max_mn = table.Column<double>(type: "REAL", nullable: true),
                    avg_mn = table.Column<double>(type: "REAL", nullable: true),
                    var_mn = table.Column<double>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the id column alone. Because id carries the Sqlite:Autoincrement
                    // annotation, SQLite assigns each new row a key larger than any used before,
                    // and ids freed by deleting rows are not reused. Every other column is
                    // nullable, so an insert can supply no values at all and still succeed, since
                    // SQLite fills in the id. No other index or unique constraint is declared.
                    // Rows with the same tank number and times can therefore coexist, and lookups
                    // by tank number or time are not indexed.
                    table.PrimaryKey("PK_sld_leakages_diagnostics", x => x.id);
                });
        }
    }
}
