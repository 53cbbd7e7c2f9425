/*
 * Adds a required numeric role column to the users table, seeds a Technician user with id 4 and
 * role 2, and sets roles 3, 1 and 4 on the rows named Admin, Guest and Superadmin. Down undoes
 * this by removing row 4 and the column.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20231222140343_AddUserRoles")]
    public partial class AddUserRoles : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows receive 0, which stays for any
            // user the updates below don't match.
            migrationBuilder.AddColumn<long>(
                name: "role",
                table: "users",
                nullable: false,
                defaultValue: 0L);

            // The id is given explicitly so Down can delete exactly this row.
            migrationBuilder.Sql(@"INSERT INTO users (id, username, password, is_admin, is_super_admin, role)
                    VALUES(4, 'Technician', 'TECHNICIAN-PASSWORD-PLACEHOLDER', false, false, 2);");
            // Each update matches by username; if no row matches, it changes nothing and raises no
            // error.
            migrationBuilder.Sql("UPDATE users SET role = 3 WHERE username = 'Admin';");
            migrationBuilder.Sql("UPDATE users SET role = 1 WHERE username = 'Guest';");
            migrationBuilder.Sql("UPDATE users SET role = 4 WHERE username = 'Superadmin';");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The Technician row inserted by Up is deleted, then the column is dropped.
            migrationBuilder.Sql("DELETE FROM users WHERE id = 4;");
            migrationBuilder.DropColumn(
                name: "role",
                table: "users");
        }
    }
}
