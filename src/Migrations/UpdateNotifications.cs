/*
 * Adjusts the rows of the notifications table with raw SQL, without changing the schema. It adds
 * rows for keys 12 and 13, removes keys 10 and 11 and renames key 4. Down does nothing, so rolling
 * back leaves these rows as they are.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20240329114954_UpdateNotifications")]
    public partial class UpdateNotifications: Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The NOT EXISTS guard skips the insert when key 12 is already present, so running it
            // twice adds no duplicate. The new row starts with email, print and sms all set to 0.
            migrationBuilder.Sql("INSERT INTO notifications (created_at, updated_at, key, name, email, print, sms)\n" +
                                    "SELECT '2024-03-20 12:00:00', '2024-03-20 12:00:00', 12, 'Sensor status', 0, 0, 0\n" +
                                        "WHERE NOT EXISTS ( SELECT 1 FROM notifications WHERE Key = 12);");

            migrationBuilder.Sql("INSERT INTO notifications (created_at, updated_at, key, name, email, print, sms)\n" +
                                    "SELECT '2024-03-20 12:00:00', '2024-03-20 12:00:00', 13, 'Compliance report', 0, 0, 0\n" +
                                        "WHERE NOT EXISTS ( SELECT 1 FROM notifications WHERE Key = 13);");

            // Deleting a key that is not present affects no rows and raises no error.
            migrationBuilder.Sql("DELETE FROM notifications WHERE key = 10;");
            migrationBuilder.Sql("DELETE FROM notifications WHERE key = 11;");

            // If no row has key 4, this update changes nothing.
            migrationBuilder.Sql("UPDATE notifications SET name = 'Current inventory' WHERE key = 4;");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
