/*
 * Entity Framework Core migration whose upgrade runs raw SQL: it copies each permission endpoint's
 * endpoint value into stringification, then empties tls_certifications; its downgrade does
 * nothing.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20231204111225_ChangeLeakthreasholdsLabels")]
    public partial class ChangeLeakthreasholdsLabels : Migration {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder) {
            // Without a WHERE clause, every row is overwritten.
            string sql =
                 "UPDATE public.permission_endpoints SET stringification = endpoint;";

            migrationBuilder.Sql(sql);

            string sql3 = "TRUNCATE public.tls_certifications;";
            // Passing true suppresses the migration transaction, so this truncate runs outside it.
            migrationBuilder.Sql(sql3, true);

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder) {

        }
    }
}
