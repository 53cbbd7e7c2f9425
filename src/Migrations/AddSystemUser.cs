/*
 * Seeds one admin account named ExtUser into the users table when the migration is applied, and
 * deletes it by username on rollback.
 */
#nullable disable
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20240328091139_AddSystemUser")]
    public partial class AddSystemUser : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Raw SQL sets is_admin true but is_super_admin false.
            migrationBuilder.Sql(@"INSERT INTO users (username, password, is_admin, is_super_admin, role)
                    VALUES('ExtUser', '<EXTUSER_PASSWORD>', true, false, 8);");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on username alone, so every ExtUser row is removed, not only the seeded one.
            migrationBuilder.Sql(@"DELETE FROM users WHERE username = 'ExtUser';");
        }
    }
}
