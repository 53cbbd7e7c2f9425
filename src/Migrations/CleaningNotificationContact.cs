/*
 * EF Core migration that switches off email, print and SMS for notifications with key 10 or 11 and
 * deletes their contact links.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20231016122210_CleaningNotificationContact")]
    public partial class CleaningNotificationContact : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key column is bracket-quoted because key is a reserved word; the delete finds
            // its rows through a subquery on those same keys.
            migrationBuilder.Sql("UPDATE notifications SET email = 0, print = 0, sms = 0 WHERE [key] in (10, 11);" +
                "\n                DELETE FROM notifications_contacts WHERE notification_id in (SELECT id FROM notifications where[key] in (10, 11));");
        }

        /// <summary>
        /// Empty, so rolling back leaves the flags cleared and the contact rows gone.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
