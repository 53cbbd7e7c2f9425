using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20200923123805_AddReconciliation")]
    public partial class AddReconciliation : Migration
    {
        /// <summary>
        /// Steps run in order: both tables must exist before their indexes are created. No Down
        /// method is shown, so this migration cannot be rolled back from this file.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Adding a nullable column with no default leaves existing strap table rows with null
            // here, so SQLite can add it without rebuilding the table.
            migrationBuilder.AddColumn<long>(
                name: "average_calibration",
                table: "straptable_details",
                nullable: true);

            // Every column except id is nullable, so a row can be written with only some readings
            // known; readers must handle null volumes, levels and timestamps.
            migrationBuilder.CreateTable(
                name: "daily_reconciliations",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    real_datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    sys_datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    tank_number = table.Column<long>(nullable: true),
                    numero_tanques = table.Column<long>(type: "bigint", nullable: true),
                    v_ini = table.Column<double>(nullable: true),
                    v_fin = table.Column<double>(nullable: true),
                    produccion_tanques = table.Column<double>(nullable: true),
                    produccion_medidor = table.Column<double>(nullable: true),
                    totalizadorPulsos = table.Column<long>(type: "bigint", nullable: true),
                    precio = table.Column<double>(nullable: true),
                    nivel_ini = table.Column<double>(nullable: true),
                    nivel_fin = table.Column<double>(nullable: true),
                    temperatura = table.Column<double>(nullable: true),
                    totalizadorInventario = table.Column<double>(nullable: true),
                    cfTotalizador = table.Column<double>(nullable: true),
                    cfInventario = table.Column<double>(nullable: true),
                    cfPrecio = table.Column<double>(nullable: true),
                    folioTransT = table.Column<double>(nullable: true),
                    folioTransI = table.Column<double>(nullable: true),
                    volumenCalibracion = table.Column<double>(nullable: true),
                    volumenVarillas = table.Column<double>(nullable: true),
                    volumenVariacionCalc = table.Column<double>(nullable: true),
                    volumenVariacionTotal = table.Column<double>(nullable: true),
                    PpsGenerado = table.Column<long>(nullable: true)
                },
                constraints: table =>
                {
                    // id uses SQLite AUTOINCREMENT, so an id is not reused after a row is deleted;
                    // inserts should leave id unset.
                    table.PrimaryKey("PK_daily_reconciliations", x => x.id);
                });

            // The hourly table drops the daily totalizer, correction-factor and folio columns and
            // adds deltaPps and pPu; the two tables are not interchangeable row for row.
            migrationBuilder.CreateTable(
                name: "hourly_reconciliations",
                columns: table => new
                {
                    id = table.Column<long>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    real_datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    sys_datetime = table.Column<DateTime>(type: "datetime", nullable: true),
                    tank_number = table.Column<long>(nullable: true),
                    numero_tanques = table.Column<long>(type: "bigint", nullable: true),
                    v_ini = table.Column<double>(nullable: true),
                    v_fin = table.Column<double>(nullable: true),
                    produccion_tanques = table.Column<double>(nullable: true),
                    produccion_medidor = table.Column<double>(nullable: true),
                    precio = table.Column<double>(nullable: true),
                    nivel_ini = table.Column<double>(nullable: true),
                    nivel_fin = table.Column<double>(nullable: true),
                    temperatura = table.Column<double>(nullable: true),
                    volumenCalibracion = table.Column<double>(nullable: true),
                    volumenVarillas = table.Column<double>(nullable: true),
                    volumenVariacionCalc = table.Column<double>(nullable: true),
                    volumenVariacionTotal = table.Column<double>(nullable: true),
                    PpsGenerado = table.Column<long>(nullable: true),
                    deltaPps = table.Column<long>(nullable: true),
                    pPu = table.Column<double>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_hourly_reconciliations", x => x.id);
                });

            // The index is non-unique, so many rows may share one tank_number, and rows with a
            // null tank_number are still indexed and allowed.
            migrationBuilder.CreateIndex(
                name: "idx_daily_reconciliations_tank_number",
                table: "daily_reconciliations",
                column: "tank_number");

            // Same layout as the daily index; lookups by tank on the hourly table rely on it, so
            // keep the name if it is dropped elsewhere.
            migrationBuilder.CreateIndex(
                name: "idx_hourly_reconciliations_tank_number",
                table: "hourly_reconciliations",
                column: "tank_number");
        }
    }
}
