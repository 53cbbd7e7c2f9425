/*
 * Adds second and third status columns to six alarm, relay, measurement and shutdown tables as an
 * Entity Framework Core migration, and removes them again on rollback. Up adds twenty-four INTEGER
 * columns, each mapped to a C# long, and Down drops exactly those twenty-four table and column
 * pairs. Running Up and then Down restores the earlier table shape, but any values written to the
 * new columns in between are lost. Status columns may be null, except the two on lld_alarms. Every
 * set and clear column is non-null with a default of zero.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20260217095550_NewAlarmStatuses")]
    public partial class NewAlarmStatuses : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // tank_alarms gets a status, clear and set triple for index 2 and another for index 3.
            // The status column is nullable, so rows that already exist read it as null instead of
            // a made-up value.
            migrationBuilder.AddColumn<long>(
                name: "probe_status2",
                table: "tank_alarms",
                type: "INTEGER",
                nullable: true);

            // A non-null column added to a table that may already hold rows needs a default, so
            // those rows have a value. The default 0L matches the long type, and every existing
            // alarm starts with a clear count or mask of zero.
            migrationBuilder.AddColumn<long>(
                name: "probe_status2_clear",
                table: "tank_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "probe_status2_set",
                table: "tank_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // This starts the index 3 triple, with the same nullability and defaults as the index
            // 2 triple above.
            migrationBuilder.AddColumn<long>(
                name: "probe_status3",
                table: "tank_alarms",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "probe_status3_clear",
                table: "tank_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "probe_status3_set",
                table: "tank_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // sensor_alarms gets the same six-column shape as tank_alarms: a nullable status
            // column and two zero-defaulted set and clear columns for each of indexes 2 and 3.
            migrationBuilder.AddColumn<long>(
                name: "sensor_status2",
                table: "sensor_alarms",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "sensor_status2_clear",
                table: "sensor_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "sensor_status2_set",
                table: "sensor_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "sensor_status3",
                table: "sensor_alarms",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "sensor_status3_clear",
                table: "sensor_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "sensor_status3_set",
                table: "sensor_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // relays gets only the two nullable status columns, with no set or clear pair.
            migrationBuilder.AddColumn<long>(
                name: "trigger_status2",
                table: "relays",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "trigger_status3",
                table: "relays",
                type: "INTEGER",
                nullable: true);

            // measurements reuses the probe_status2 and probe_status3 names from tank_alarms, but
            // these are separate nullable columns on a different table.
            migrationBuilder.AddColumn<long>(
                name: "probe_status2",
                table: "measurements",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "probe_status3",
                table: "measurements",
                type: "INTEGER",
                nullable: true);

            // lld_shutdowns follows the same pattern as relays: two nullable status columns and
            // nothing else.
            migrationBuilder.AddColumn<long>(
                name: "trigger_status2",
                table: "lld_shutdowns",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "trigger_status3",
                table: "lld_shutdowns",
                type: "INTEGER",
                nullable: true);

            // Unlike the status columns on the other tables, lld_status2 is non-null with a
            // default of 0. Existing lld_alarms rows therefore read 0 here, never null, and code
            // reading this column cannot tell "no value" apart from zero.
            migrationBuilder.AddColumn<long>(
                name: "lld_status2",
                table: "lld_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "lld_status2_clear",
                table: "lld_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "lld_status2_set",
                table: "lld_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // lld_status3 repeats the non-null, zero-default choice made for lld_status2.
            migrationBuilder.AddColumn<long>(
                name: "lld_status3",
                table: "lld_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "lld_status3_clear",
                table: "lld_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // This is the last of the twenty-four columns. Each one added in Up has a matching
            // DropColumn in Down.
            migrationBuilder.AddColumn<long>(
                name: "lld_status3_set",
                table: "lld_alarms",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down makes one DropColumn call for each column Up added, in the same table and
            // column order. Any data stored in these columns is discarded, so running Up again
            // recreates them as null or zero.
            migrationBuilder.DropColumn(
                name: "probe_status2",
                table: "tank_alarms");

            migrationBuilder.DropColumn(
                name: "probe_status2_clear",
                table: "tank_alarms");

            migrationBuilder.DropColumn(
                name: "probe_status2_set",
                table: "tank_alarms");

            migrationBuilder.DropColumn(
                name: "probe_status3",
                table: "tank_alarms");

            migrationBuilder.DropColumn(
                name: "probe_status3_clear",
                table: "tank_alarms");

            migrationBuilder.DropColumn(
                name: "probe_status3_set",
                table: "tank_alarms");

            migrationBuilder.DropColumn(
                name: "sensor_status2",
                table: "sensor_alarms");

            migrationBuilder.DropColumn(
                name: "sensor_status2_clear",
                table: "sensor_alarms");

            migrationBuilder.DropColumn(
                name: "sensor_status2_set",
                table: "sensor_alarms");

            migrationBuilder.DropColumn(
                name: "sensor_status3",
                table: "sensor_alarms");

            migrationBuilder.DropColumn(
                name: "sensor_status3_clear",
                table: "sensor_alarms");

            migrationBuilder.DropColumn(
                name: "sensor_status3_set",
                table: "sensor_alarms");

            // These drop only the two status columns that Up added to relays.
            migrationBuilder.DropColumn(
                name: "trigger_status2",
                table: "relays");

            migrationBuilder.DropColumn(
                name: "trigger_status3",
                table: "relays");

            migrationBuilder.DropColumn(
                name: "probe_status2",
                table: "measurements");

            migrationBuilder.DropColumn(
                name: "probe_status3",
                table: "measurements");

            migrationBuilder.DropColumn(
                name: "trigger_status2",
                table: "lld_shutdowns");

            migrationBuilder.DropColumn(
                name: "trigger_status3",
                table: "lld_shutdowns");

            // Dropping the lld_alarms columns also removes their zero defaults, since each default
            // belongs to its column.
            migrationBuilder.DropColumn(
                name: "lld_status2",
                table: "lld_alarms");

            migrationBuilder.DropColumn(
                name: "lld_status2_clear",
                table: "lld_alarms");

            migrationBuilder.DropColumn(
                name: "lld_status2_set",
                table: "lld_alarms");

            migrationBuilder.DropColumn(
                name: "lld_status3",
                table: "lld_alarms");

            migrationBuilder.DropColumn(
                name: "lld_status3_clear",
                table: "lld_alarms");

            // Once this call finishes, all six tables have the columns they had before Up ran.
            migrationBuilder.DropColumn(
                name: "lld_status3_set",
                table: "lld_alarms");
        }
    }
}
