using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace quaberel.Migrations
{
    [DbContext(typeof(LanguagesContext))]
    [Migration("20261213000000_AddLanguagePassword")]
    public partial class AddLanguagePassword : Migration
    {
        /// <summary>
        /// Adds the Password column that Languages.Password maps to, and the English row (id 0)
        /// that reports and translations fall back on. English starts with an 8-character placeholder
        /// password, plain as seeded, which PasswordUtil.EncryptSystemPasswords takes as the sign to
        /// encrypt every language password at the first start.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "Password",
                table: "languages",
                type: "TEXT",
                nullable: true);

            migrationBuilder.InsertData(
                table: "languages",
                columns: new[] { "id", "language", "code", "enabled", "Password" },
                columnTypes: new[] { "INTEGER", "varchar(255)", "varchar(255)", "INTEGER", "TEXT" },
                values: new object[] { 0L, "English", "en", 1L, "LANG-PWD" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DeleteData(
                table: "languages",
                keyColumn: "id",
                keyColumnType: "INTEGER",
                keyValue: 0L);

            migrationBuilder.DropColumn(
                name: "Password",
                table: "languages");
        }
    }
}
