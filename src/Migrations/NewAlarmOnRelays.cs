/*
 * Upgrades the options lookup table in one migration. Up first adds two non-null boolean columns,
 * on_sensor and on_tank, and then runs raw SQL against that table: it deletes two probe-type rows,
 * rewrites descriptions and order values, flags which status codes apply to tanks and sensors, and
 * inserts new rows for leak thresholds, probe types, product types, a protocol and status codes.
 * The columns have to be added before the SQL runs, because the status updates and every INSERT
 * write on_tank and on_sensor. Down removes the inserted rows by group and value_int and then
 * drops both columns. The target model in the designer partial declares both properties with a
 * false default, matching what Up creates.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class NewAlarmOnRelays : Migration
    {
        /// <summary>
        /// Runs its steps in the order written, so each description or order update touches only
        /// rows that already exist, while the INSERTs add new keys. The inserted rows set order
        /// equal to value_int, except for PV4. PV4 gets order 2 and value_int 3, and the earlier
        /// update gives protocol 1 order 1 and protocol 2 order 3. Sorting by order therefore gives
        /// protocol 1, then PV4, then protocol 2. The new status value_int values double at each
        /// step, from 2048 (2^11) to 262144 (2^18), paired with orders 12 to 19.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable with a default of false, rows already in options
            // receive false when it is added, so the NOT NULL rule holds for them without a
            // separate backfill. The statuses update further down then sets it to TRUE only for
            // value_int 0, 1, 8, 32, 64 and 512. Every other existing row keeps false.
            migrationBuilder.AddColumn<bool>(
                name: "on_sensor",
                table: "options",
                type: "bool",
                nullable: false,
                defaultValue: false);

            // Added with the same non-null, false-default rule as on_sensor. The later statuses
            // update sets this flag to TRUE for every existing 'statuses' row without filtering on
            // value_int. Rows in other groups keep false, and each row inserted below states the
            // flag explicitly instead of relying on the default.
            migrationBuilder.AddColumn<bool>(
                name: "on_tank",
                table: "options",
                type: "bool",
                nullable: false,
                defaultValue: false);

            // Matches on group and value_int alone, so it removes every probetype row carrying 9
            // or 10, including any duplicates. This happens before the description updates run.
            migrationBuilder.Sql(@"DELETE FROM ""options"" WHERE ""group"" = 'probetype' AND value_int in (9, 10);");

            // Description for field separator
            migrationBuilder.Sql(@"UPDATE ""options"" SET description = ',' WHERE ""group"" = 'fieldseparators' AND value_int = 0;
                  UPDATE ""options"" SET description = ';' WHERE ""group"" = 'fieldseparators' AND value_int = 1;
                  UPDATE ""options"" SET description = '\t' WHERE ""group"" = 'fieldseparators' AND value_int = 2;
                  UPDATE ""options"" SET description = ' ' WHERE ""group"" = 'fieldseparators' AND value_int = 3;");

            // Description for dipswitch
            migrationBuilder.Sql(@"UPDATE ""options"" SET description = 'Inverted relays' WHERE ""group"" = 'dipswitches' AND value_int = 0;
                  UPDATE ""options"" SET description = 'Internal inputs' WHERE ""group"" = 'dipswitches' AND value_int = 1;
                  UPDATE ""options"" SET description = 'Not used' WHERE ""group"" = 'dipswitches' AND value_int > 1;");

            // Description for probe type
            migrationBuilder.Sql(@"UPDATE ""options"" SET description = 'XMT/XSI' WHERE ""group"" = 'probetype' AND value_int = 0;
                  UPDATE ""options"" SET description = 'XSI RF' WHERE ""group"" = 'probetype' AND value_int = 2;
                  UPDATE ""options"" SET description = 'XMT/XSI AEF float' WHERE ""group"" = 'probetype' AND value_int = 4;
                  UPDATE ""options"" SET description = 'XMT/XSI AEF float RF' WHERE ""group"" = 'probetype' AND value_int = 5;
                  UPDATE ""options"" SET description = 'DMP' WHERE ""group"" = 'probetype' AND value_int = 6;
                  UPDATE ""options"" SET description = 'DMP Density float' WHERE ""group"" = 'probetype' AND value_int = 7;
                  UPDATE ""options"" SET description = 'DMP AEF float' WHERE ""group"" = 'probetype' AND value_int = 8;
                  UPDATE ""options"" SET description = 'DMP AEF float RF' WHERE ""group"" = 'probetype' AND value_int = 10;");

            // Description for product type
            migrationBuilder.Sql(@"UPDATE ""options"" SET description = 'Water' WHERE ""group"" = 'producttype' AND value_int = 0;
                  UPDATE ""options"" SET description = 'Aviation Jet A-1' WHERE ""group"" = 'producttype' AND value_int = 1;
                  UPDATE ""options"" SET description = 'Diesel - B7' WHERE ""group"" = 'producttype' AND value_int = 2;
                  UPDATE ""options"" SET description = 'Diesel - B10' WHERE ""group"" = 'producttype' AND value_int = 3;
                  UPDATE ""options"" SET description = 'Diesel - B20' WHERE ""group"" = 'producttype' AND value_int = 4;
                  UPDATE ""options"" SET description = 'Diesel - B30' WHERE ""group"" = 'producttype' AND value_int = 5;
                  UPDATE ""options"" SET description = 'Diesel - B100' WHERE ""group"" = 'producttype' AND value_int = 6;
                  UPDATE ""options"" SET description = 'Gaseus - LNG' WHERE ""group"" = 'producttype' AND value_int = 7;
                  UPDATE ""options"" SET description = 'Gaseus - LPG' WHERE ""group"" = 'producttype' AND value_int = 8;");

            // Order for protocol
            migrationBuilder.Sql(@"UPDATE ""options"" SET ""order"" = 1 WHERE ""group"" = 'protocols' AND value_int = 1;
                  UPDATE ""options"" SET ""order"" = 3 WHERE ""group"" = 'protocols' AND value_int = 2;");


            // Existing status codes apply to tanks; some of them also to sensors.

            migrationBuilder.Sql(
                @"UPDATE ""options"" SET on_tank = TRUE WHERE ""group"" = 'statuses';
                  UPDATE ""options"" SET on_sensor = TRUE WHERE ""group"" = 'statuses' AND value_int in (0, 1, 8, 32, 64, 512);");

            // Leak thresholds
            migrationBuilder.Sql(
                @"INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'leakthresholds', 0, 0, '0.1 GPH (0.38 LPH)', FALSE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'leakthresholds', 1, 1, '0.2 GPH (0.76 LPH)', FALSE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'leakthresholds', 2, 2, '3.0 GPH (11.35 LPH)', FALSE, FALSE);");

            // Description for non-existing probe type
            migrationBuilder.Sql(
                @"INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'probetype', 11, 11, 'DMP Density float and AEF float', FALSE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'probetype', 12, 12, 'OPW 924B', FALSE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'probetype', 13, 13, 'DMP One wire', FALSE, FALSE);");


            // Description for non-existing product type
            migrationBuilder.Sql(
                @"INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'producttype', 9, 9, 'Paraffinic diesel - XTL', FALSE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'producttype', 10, 10, 'Petrol - E5', FALSE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'producttype', 11, 11, 'Petrol - E10', FALSE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'producttype', 12, 12, 'Petrol - E85', FALSE, FALSE);");



            // Non existing PV4 protocol
            migrationBuilder.Sql(
                @"INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'protocols', 2, 3, 'PV4', FALSE, FALSE);");

            // Non existing tank and sensor notification codes.

            migrationBuilder.Sql(
                @"INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'statuses', 12, 2048, '', 'ETHANOL', TRUE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'statuses', 13, 4096, '', 'LEAK', TRUE, FALSE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'statuses', 14, 8192, '', 'ACTIVE', FALSE, TRUE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'statuses', 15, 16384, '', 'OPEN', FALSE, TRUE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'statuses', 16, 32768, '', 'SHORT', FALSE, TRUE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'statuses', 17, 65536, '', 'LIQUID WARNING', FALSE, TRUE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'statuses', 18, 131072, '', 'LIQUID HIGH', FALSE, TRUE);
                  INSERT INTO ""options"" (created_at, updated_at, ""group"", ""order"", value_int, json, description, on_tank, on_sensor)
                    VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', 'statuses', 19, 262144, '', 'VAPOR', FALSE, TRUE);");
        }

        /// <summary>
        /// Down deletes the rows inserted by Up and removes the two columns. The description and
        /// order updates and the deleted probe types are not touched by this method.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each DELETE matches rows by group and value_int only, using the same key sets that
            // Up inserts. Those sets are leakthresholds 0 to 2, probetype 11 to 13, producttype 9
            // to 12, protocols 3, and the eight status values from 2048 to 262144. Any row
            // carrying one of these pairs is removed, whether or not Up created it. None of the
            // DELETE statements reads on_tank or on_sensor, so they do not depend on those columns
            // still being present.
            migrationBuilder.Sql(@"DELETE FROM ""options"" WHERE ""group"" = 'leakthresholds' AND value_int in (0, 1, 2);
                  DELETE FROM ""options"" WHERE ""group"" = 'probetype' AND value_int in (11, 12, 13);
                  DELETE FROM ""options"" WHERE ""group"" = 'producttype' AND value_int in (9, 10, 11, 12);
                  DELETE FROM ""options"" WHERE ""group"" = 'protocols' AND value_int = 3;
                  DELETE FROM ""options"" WHERE ""group"" = 'statuses' AND value_int in (2048, 4096, 8192, 16384, 32768, 65536, 131072, 262144);");

            // Dropping the column discards every on_sensor value, including the TRUE flags that Up
            // set on status rows. Running Up again recreates the column with false and then
            // re-applies the same status updates.
            migrationBuilder.DropColumn(
                name: "on_sensor",
                table: "options");

            // Dropping on_tank likewise loses the TRUE flags that Up set on all status rows. A
            // later Up restores them from its own statuses update.
            migrationBuilder.DropColumn(
                name: "on_tank",
                table: "options");
        }
    }
}
