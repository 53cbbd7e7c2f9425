/*
 * Adds indexes to the factory, device, factory_user, alarm, alarm_state, parameter and
 * device_alarm tables as an Entity Framework Core migration. Up creates nine indexes, five of them
 * unique, and Down drops the same nine by index name and table so that a rollback restores the
 * earlier schema. The attributes tie the migration to DataContext and give the identifier that
 * orders it among the other migrations.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CS8981 // Имя типа содержит только строчные ascii-символы

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20231205080342_EltanoIndexes")]
    public partial class EltanoIndexes : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A unique index cannot be built while the column already holds duplicate values, so
            // existing duplicates make this step fail and halt the migration.
            migrationBuilder.CreateIndex(
                name: "factory_id",
                table: "factory",
                column: "id",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "device_id",
                table: "device",
                column: "id",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "user_token_id",
                table: "factory_user",
                column: "id",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "alarm_id",
                table: "alarm",
                column: "id",
                unique: true);

            // Not unique, so many alarm rows may share one period_id value.
            migrationBuilder.CreateIndex(
                name: "alarm_period_id",
                table: "alarm",
                column: "period_id");

            // Column order matters here: lookups filtering on device_id alone, or on device_id
            // with parameter_id, can use this index, but lookups on alarm_id alone generally
            // cannot.
            migrationBuilder.CreateIndex(
                name: "alarm_state_pkh",
                table: "alarm_state",
                columns: new[] { "device_id", "parameter_id", "type_id", "alarm_id" });

            migrationBuilder.CreateIndex(
                name: "parameter_controlled",
                table: "parameter",
                column: "controlled_id");

            migrationBuilder.CreateIndex(
                name: "factory_name",
                table: "factory",
                column: "name_");

            // Uniqueness covers the whole triple, so two rows may share device_id and parameter_id
            // as long as alarm_id differs.
            migrationBuilder.CreateIndex(
                name: "device_alarm_device_pa",
                table: "device_alarm",
                columns: new[] { "device_id", "parameter_id", "alarm_id" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each name and table must match the one used in Up exactly, otherwise the drop fails
            // during rollback.
            migrationBuilder.DropIndex(
                name: "factory_id",
                table: "factory");

            migrationBuilder.DropIndex(
                name: "device_id",
                table: "device");

            migrationBuilder.DropIndex(
                name: "user_token_id",
                table: "factory_user");

            migrationBuilder.DropIndex(
                name: "alarm_id",
                table: "alarm");

            migrationBuilder.DropIndex(
                name: "alarm_period_id",
                table: "alarm");

            migrationBuilder.DropIndex(
                name: "alarm_state_pkh",
                table: "alarm_state");

            migrationBuilder.DropIndex(
                name: "parameter_controlled",
                table: "parameter");

            migrationBuilder.DropIndex(
                name: "factory_name",
                table: "factory");

            migrationBuilder.DropIndex(
                name: "device_alarm_device_pa",
                table: "device_alarm");
        }
    }
}
