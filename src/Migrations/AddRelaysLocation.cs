/*
 * Adds an integer location column to relays and relays_settings, fills it from the existing
 * internal and external_OM4 flags, and then reshapes relay rows around the new column. Up runs in
 * a fixed order: it adds the columns, renumbers relays 53 and 54 that are flagged as external to 1
 * and 2 and flags them internal, derives location, and only then copies relays 1 and 2 at location
 * 4 to location 11 when the detections table has a matching row. In relays, if location 11 rows
 * already exist, the location 4 rows get trigger_status 0 instead of being copied. Down writes the
 * flags back from location and drops both columns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20241202115911_AddRelaysLocation")]
    public partial class AddRelaysLocation : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-null with default 0, so every existing row holds 0 until the CASE
            // update below overwrites it with 1, 4 or 5.
            migrationBuilder.AddColumn<int>(
                name: "location",
                table: "relays_settings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Same shape as the relays_settings column, so the two tables get identical location
            // values through the matching CASE updates below.
            migrationBuilder.AddColumn<int>(
                name: "location",
                table: "relays",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Postprocess data
            // Update relays and relays_settings - 53/54 -> 1/2; internal = true, external_OM4 = false,
            migrationBuilder.Sql("update [relays_settings] set relay_number=relay_number-52, [internal]=true, external_OM4=false where relay_number in (53, 54) and external_OM4=true and [internal]=false;");

            // This must run before the location CASE. For example, a row with relay_number 53,
            // external_OM4 true and internal false becomes relay 1 with internal true, so it then
            // gets location 4 and falls under the copy to location 11 below. The internal=false
            // guard leaves rows that are already internal untouched.
            migrationBuilder.Sql("update [relays] set relay_number=relay_number-52, [internal]=true, external_OM4=false where relay_number in (53, 54) and external_OM4=true and [internal]=false;");

            // create relays location
            migrationBuilder.Sql("update relays set location= CASE WHEN external_OM4=true THEN 1 WHEN internal=true THEN 4 ELSE 5 END;");

            // create relays setting location
            migrationBuilder.Sql("update relays_settings set location= CASE WHEN external_OM4=true THEN 1 WHEN internal=true THEN 4 ELSE 5 END;");

            // Duplicate relays to PB#1.
            migrationBuilder.Sql("with \n                    ctePbCount           as (select count(*) as PbCount from detections where module=65 and device=65 and device_server=0),  -- is PB#1?\n\t                cteRelaysForPB1      as (select count(*) as relayCount from relays where relay_number in (1,2) and location=11),         -- relays currently configured on PB#1 - they do not need migration\n                    cteRelaysToDuplicate as (select tank_id, relay_number, internal, trigger_status, lld_id, sensor_id, sensors_id, external_OM4, 11 from relays where relay_number in (1,2) and location=4)\n                        insert into relays (created_at, updated_at, tank_id, relay_number, internal, trigger_status, lld_id, sensor_id, sensors_id, external_OM4, location)\n                            select current_timestamp, current_timestamp, tank_id, relay_number, internal, trigger_status, lld_id, sensor_id, sensors_id, external_OM4, 11 from cteRelaysToDuplicate\n\t\t\t                    where not exists (select relayCount from cteRelaysForPB1 where relayCount > 0) and exists (select PbCount from ctePbCount where pbCount > 0);");

            // Clear duplicated relays to PB#1 from DB#4.
            migrationBuilder.Sql("with \n                    ctePbCount           as (select count(*) as PbCount from detections where module=65 and device=65 and device_server=0),  -- is PB#1?\n\t                cteRelaysForPB1      as (select count(*) as relayCount from relays where relay_number in (1,2) and location=11),         -- relays currently configured on PB#1 - they do not need migration\n                    cteRelaysToClear     as (select id, tank_id, relay_number, internal, trigger_status, lld_id, sensor_id, sensors_id, external_OM4, location from relays where relay_number in (1,2) and location=4 \n\t\t                    and exists (select relayCount from cteRelaysForPB1 where relayCount > 0) and exists (select PbCount from ctePbCount where pbCount > 0))\n\t\t                update relays set trigger_status=0 where id in (select id from cteRelaysToClear);");

            // Duplicate relays setting to PB#1.
            migrationBuilder.Sql("with \n                    ctePbCount           as (select count(*) as PbCount from detections where module=65 and device=65 and device_server=0),      -- is PB#1?\n\t                cteRelaysForPB1      as (select count(*) as relayCount from relays_settings where relay_number in (1,2) and location=11),    -- relays currently configured on PB#1 - they do not need migration\n                    cteRelaysToDuplicate as (select relay_number, internal, external_OM4, off_at_event_end, invert_polarity, auto_reset_time, 11 from relays_settings where relay_number in (1,2) and location=4)\n                        insert into relays_settings (created_at, updated_at, relay_number, internal, external_OM4, off_at_event_end, invert_polarity, auto_reset_time, location)\n                            select current_timestamp, current_timestamp,relay_number, internal, external_OM4, off_at_event_end, invert_polarity, auto_reset_time, 11 from cteRelaysToDuplicate\n\t\t\t                    where not exists (select relayCount from cteRelaysForPB1 where relayCount > 0) and exists (select PbCount from ctePbCount where pbCount > 0);");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Flags are rebuilt from location, and locations 1, 2 and 3 all map back to external,
            // so the difference between them is lost. Up itself only produces locations 1, 4, 5
            // and 11, and rows at location 11 match none of these three updates, so they keep the
            // flags they were copied with.
            migrationBuilder.Sql("update relays set external_OM4=true, internal=false where location in (1,2,3);");
            migrationBuilder.Sql("update relays set external_OM4=false, internal=true where location=4;");
            // Location 5 came from rows with neither flag set, so both flags go back to false.
            migrationBuilder.Sql("update relays set external_OM4=false, internal=false where location=5;");

            // The same three mappings are applied to relays_settings, and they must run while its
            // location column still exists.
            migrationBuilder.Sql("update relays_settings set external_OM4=true, internal=false where location in (1,2,3);");
            migrationBuilder.Sql("update relays_settings set external_OM4=false, internal=true where location=4;");
            migrationBuilder.Sql("update relays_settings set external_OM4=false, internal=false where location=5;");

            // The column is dropped only after the updates above, because they read location to
            // rebuild the flags.
            migrationBuilder.DropColumn(
                name: "location",
                table: "relays_settings");

            migrationBuilder.DropColumn(
                name: "location",
                table: "relays");
        }
    }
}
