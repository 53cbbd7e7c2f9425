/*
 * Schema migration that adds three non-nullable probe columns to the tanks table and inserts a
 * 'probetype' option row with value_int 14; Down deletes that option row.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20220610233502_AddAnalogProbeSetup")]
    public partial class AddAnalogProbeSetup : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-nullable columns need a value for rows that already exist, so every current tank
            // gets an empty string.
            migrationBuilder.AddColumn<string>(
                name: "probe_serial_label",
                table: "tanks",
                type: "varchar(255)",
                nullable: false,
                defaultValue: "");

            // Uses the same empty-string default as the serial label, so existing tanks meet the
            // NOT NULL rule.
            migrationBuilder.AddColumn<string>(
                name: "probe_model_label",
                table: "tanks",
                type: "varchar(255)",
                nullable: false,
                defaultValue: "");

            // No column type is given, so the provider's default mapping for double is used, and
            // existing rows start at 0.0.
            migrationBuilder.AddColumn<double>(
                name: "probe_velocity",
                table: "tanks",
                nullable: false,
                defaultValue: 0.0);

            // The words group and order are quoted because both are SQL reserved words. Passing
            // false for suppressTransaction keeps this insert inside the migration's transaction.
            migrationBuilder.Sql("INSERT INTO options (created_at, updated_at, \"group\", \"order\", value_int, description)\n                    VALUES('2022-06-10 00:00:00', '2022-06-10 00:00:00', 'probetype', 14, 14, 'VSmart Analog');",false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Finds the row by the same group and value_int pair that Up inserted.
            migrationBuilder.Sql("DELETE FROM options WHERE \"group\" = 'probetype' AND value_int = 14;");
        }
    }
}
