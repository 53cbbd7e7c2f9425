using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(Dbsch.DataContext))]
    [Migration("20221215230908_AddNoEPAProbeType")]
    /// <inheritdoc />
    public partial class AddNoEPAProbeType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Quotes "group" and "order" because both are SQL keywords. Raw insert with no
            // existence check, so a duplicate probetype row appears if re-run outside migration
            // history.
            migrationBuilder.Sql(@"INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2022-12-15 00:00:00', '2022-12-15 00:00:00', 'probetype', 15, 15, 'DMP One wire, no EPA');");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"DELETE FROM options WHERE ""group"" = 'probetype' AND value_int = 15;");
        }
    }
}
