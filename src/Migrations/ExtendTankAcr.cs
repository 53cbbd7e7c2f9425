/*
 * Reshapes the tanks table. Up keeps the values of three existing columns by renaming them, then
 * adds new columns under the freed names along with further nullable tank settings. Down drops the
 * added columns and renames the kept ones back. In both directions each rename must run before a
 * column reusing that name is added, and each drop must run before a rename that takes the dropped
 * name. The other half of this partial class records the target model, where the renamed delivery
 * columns appear as integer times and the re-added delivery columns as nullable reals.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class ExtendTankAcr : Migration
    {
        /// <summary>
        /// No values are copied between old and new columns. Every existing row gets false in the
        /// new auto_calibration_enabled column and null in the new delivery_starting and
        /// delivery_ending columns. The old values stay only in the renamed columns.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Moving the old column aside frees its name for the bool column added next, and its
            // data waits in dump1 until Down renames it back. Adding first would clash with the
            // existing column of the same name.
            migrationBuilder.Sql("ALTER TABLE tanks RENAME COLUMN auto_calibration_enabled TO dump1");
            
            // A non-nullable column added to a table that may already hold rows needs a default,
            // so each existing tank starts with false here.
            migrationBuilder.AddColumn<bool>(
                name: "auto_calibration_enabled",
                table: "tanks",
                nullable: false,
                defaultValue: false);
            
            // The old start and end values move into the time columns that the model reads as
            // INTEGER. Both renames must come before the two AddColumn calls below, which reuse
            // the freed names.
            migrationBuilder.Sql("ALTER TABLE tanks RENAME COLUMN delivery_starting TO unstable_delivery_time");
            migrationBuilder.Sql("ALTER TABLE tanks RENAME COLUMN delivery_ending TO stable_delivery_time");
            
            // The new delivery columns are nullable REAL, so existing rows hold null until they
            // are written.
            migrationBuilder.AddColumn<double>(
                name: "delivery_starting",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<double>(
                name: "delivery_ending",
                table: "tanks",
                nullable: true);
            // Every remaining addition is nullable, so existing rows simply hold null and no
            // default value is needed.
            migrationBuilder.AddColumn<double>(
                name: "evaporation_factor",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<long>(
                name: "vapor_recovery_type",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<long>(
                name: "number_of_calibration_segments",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<long>(
                name: "low_calibration_segment",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<long>(
                name: "high_calibration_segment",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<long>(
                name: "max_calibration_cycles",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<long>(
                name: "required_calibration_cycles",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<double>(
                name: "test_vend_threshold",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<double>(
                name: "theft_threshold",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<double>(
                name: "losses_warning_threshold",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<double>(
                name: "losses_alarm_threshold",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<long>(
                name: "losses_average_time",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<double>(
                name: "unaccounted_daily_alarm_threshold",
                table: "tanks",
                nullable: true);
            migrationBuilder.AddColumn<double>(
                name: "unexpected_sale_threshold",
                table: "tanks",
                nullable: true);
        }

        /// <summary>
        /// Down drops every column Up added and renames the columns Up renamed back to
        /// delivery_starting, delivery_ending and auto_calibration_enabled, with their earlier types.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // These columns exist only because Up added them, so dropping them discards whatever
            // values were stored in them since.
            migrationBuilder.DropColumn(
                name: "evaporation_factor",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "high_calibration_segment",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "losses_alarm_threshold",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "losses_average_time",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "losses_warning_threshold",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "low_calibration_segment",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "max_calibration_cycles",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "number_of_calibration_segments",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "required_calibration_cycles",
                table: "tanks");
            // The columns Up added under the old delivery names are dropped, and the delivery
            // values Up carried over are renamed back to those names.
            migrationBuilder.DropColumn(
                name: "delivery_ending",
                table: "tanks");
            // The drop of delivery_ending just above must run first; otherwise this rename would
            // target a name that is still in use.
            migrationBuilder.RenameColumn(
                name: "stable_delivery_time",
                table: "tanks",
                newName: "delivery_ending");
            migrationBuilder.DropColumn(
                name: "test_vend_threshold",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "theft_threshold",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "unaccounted_daily_alarm_threshold",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "unexpected_sale_threshold",
                table: "tanks");
            migrationBuilder.DropColumn(
                name: "delivery_starting",
                table: "tanks");
            // This follows the same drop-then-rename order as delivery_ending, so the new
            // delivery_starting column is already gone at this point.
            migrationBuilder.RenameColumn(
                name: "unstable_delivery_time",
                table: "tanks",
                newName: "delivery_starting");
            migrationBuilder.DropColumn(
                name: "vapor_recovery_type",
                table: "tanks");
            
            // This keeps the restored column typed as INTEGER.
            migrationBuilder.AlterColumn<long>(
                name: "delivery_starting",
                table: "tanks",
                type: "INTEGER",
                nullable: true,
                oldClrType: typeof(double),
                oldNullable: true);

            // The restored delivery_ending column gets the same long, nullable INTEGER treatment
            // as delivery_starting above.
            migrationBuilder.AlterColumn<long>(
                name: "delivery_ending",
                table: "tanks",
                type: "INTEGER",
                nullable: true,
                oldClrType: typeof(double),
                oldNullable: true);

            // The bool column must be dropped before dump1 can take back its name. Its values are
            // not carried into the restored column.
            migrationBuilder.DropColumn(
                name: "auto_calibration_enabled",
                table: "tanks");
            migrationBuilder.RenameColumn(
                name: "dump1",
                table: "tanks",
                newName: "auto_calibration_enabled");

            // This returns the restored column to nullable varchar(255), replacing the bool
            // mapping that Up's target model recorded for it.
            migrationBuilder.AlterColumn<string>(
                name: "auto_calibration_enabled",
                table: "tanks",
                type: "varchar(255)",
                nullable: true,
                oldClrType: typeof(bool),
                oldType: "bool");
        }
    }
}
