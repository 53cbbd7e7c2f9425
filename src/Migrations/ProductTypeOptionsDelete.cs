/*
 * Removes every row in the options table whose group column is 'producttype', and restores a fixed
 * list of those rows on rollback. The two class attributes bind the migration to DataContext and
 * give it the identifier that Entity Framework Core uses to order it among the other migrations
 * and to record it as applied. Up and Down both pass raw SQL through MigrationBuilder.Sql, so no
 * schema or model change is involved and only data in an existing table is touched. Down undoes Up
 * by clearing the group again before inserting the list, so a rollback never stacks rows on top of
 * leftovers.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20240423131222_ProductTypeOptionsDelete")]
    public partial class ProductTypeOptionsDelete : Migration
    {
        /// <summary>
        /// Applies the migration by removing the whole 'producttype' group in one statement;
        /// nothing is read first and no other group is touched.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This is a physical DELETE, not an update of deleted_at, so matching rows disappear
            // whether or not they were already marked deleted. The group column is double-quoted
            // because group is a reserved SQL word and would not parse bare. On a table with no
            // such rows the statement affects zero rows and Up still succeeds.
            migrationBuilder.Sql("DELETE FROM \"options\" WHERE \"group\" = 'producttype'");
        }

        /// <summary>
        /// Reverses Up in two ordered steps: clear the group, then insert the list. Swapping the
        /// steps would delete the rows just inserted and leave the group empty.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Repeats the DELETE from Up so that any 'producttype' rows created after Up ran are
            // removed. After rollback, the group holds exactly the rows inserted below, with no
            // duplicates or clashing order values.
            migrationBuilder.Sql("DELETE FROM \"options\" WHERE \"group\" = 'producttype'");

            // Inserts 22 rows with order running from 0 to 21 and value_int equal to order. For
            // example, Water gets 0 and 0, and Solid gets 21 and 21. value_text, value_real,
            // value_date_time and json are NULL, and on_sensor and on_tank are 0 in every row. The
            // timestamps are fixed literals rather than the time of rollback. No key column is
            // listed, so any key is filled by the table and need not equal the one a row had
            // before Up. The statements are joined with semicolons in a single Sql call, so the
            // provider must accept a multi-statement batch.
            migrationBuilder.Sql("INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 0, NULL, 0, NULL, NULL, NULL, 'Water', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES( '2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 1, NULL, 1, NULL, NULL, NULL, 'Aviation Jet A-1', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 2, NULL, 2, NULL, NULL, NULL, 'Diesel - B7', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 3, NULL, 3, NULL, NULL, NULL, 'Diesel - B10', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 4, NULL, 4, NULL, NULL, NULL, 'Diesel - B20', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 5, NULL, 5, NULL, NULL, NULL, 'Diesel - B30', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 6, NULL, 6, NULL, NULL, NULL, 'SDL - Diesel B100', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 7, NULL, 7, NULL, NULL, NULL, 'Gaseus - LNG', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2020-01-01 00:00:00', '2020-01-01 00:00:00', NULL, 'producttype', 8, NULL, 8, NULL, NULL, NULL, 'Gaseus - LPG', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', NULL, 'producttype', 9, NULL, 9, NULL, NULL, NULL, 'Paraffinic diesel - XTL', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', NULL, 'producttype', 10, NULL, 10, NULL, NULL, NULL, 'Petrol - E5', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', NULL, 'producttype', 11, NULL, 11, NULL, NULL, NULL, 'Petrol - E10', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2021-11-18 00:00:00', '2021-11-18 00:00:00', NULL, 'producttype', 12, NULL, 12, NULL, NULL, NULL, 'Petrol - E85', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2022-03-14 00:00:00', '2022-03-14 00:00:00', NULL, 'producttype', 13, NULL, 13, NULL, NULL, NULL, 'Regular Gas', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2022-03-14 00:00:00', '2022-03-14 00:00:00', NULL, 'producttype', 14, NULL, 14, NULL, NULL, NULL, 'Plus Gas', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2022-03-14 00:00:00', '2022-03-14 00:00:00', NULL, 'producttype', 15, NULL, 15, NULL, NULL, NULL, 'SUP - Premium Gas', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2022-03-14 00:00:00', '2022-03-14 00:00:00', NULL, 'producttype', 16, NULL, 16, NULL, NULL, NULL, 'ULP - Unleaded', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2022-03-14 00:00:00', '2022-03-14 00:00:00', NULL, 'producttype', 17, NULL, 17, NULL, NULL, NULL, 'DSL - Diesel', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2022-03-14 00:00:00', '2022-03-14 00:00:00', NULL, 'producttype', 18, NULL, 18, NULL, NULL, NULL, 'Kerosene', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2022-09-19 00:00:00', '2022-09-19 00:00:00', NULL, 'producttype', 19, NULL, 19, NULL, NULL, NULL, 'ADB - AdBlue', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2022-09-19 00:00:00', '2022-09-19 00:00:00', NULL, 'producttype', 20, NULL, 20, NULL, NULL, NULL, 'DEF', 0, 0);\n" +
                "INSERT INTO \"options\" (created_at, updated_at, deleted_at, \"group\", \"order\", value_text, value_int, value_real, value_date_time, json, description, on_sensor, on_tank)\n" +
                "VALUES('2023-03-15 00:00:00', '2023-03-15 00:00:00', NULL, 'producttype', 21, NULL, 21, NULL, NULL, NULL, 'Solid', 0, 0);");
        }
    }
}
