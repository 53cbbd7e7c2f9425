using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20260520144916_addMagRFSupport")]
    public partial class addMagRFSupport : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Adds the probe types with matching order and value_int (21 and 22), so they sort
            // after earlier entries. Both inserts run in one transaction, so a failure leaves
            // neither row.
            migrationBuilder.Sql(@"INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2026-05-20 00:00:00', '2026-05-20 00:00:00', 'probetype', 21, 21, 'DMP + MAG RF');
                  INSERT INTO options (created_at, updated_at, ""group"", ""order"", value_int, description)
                    VALUES('2026-05-20 00:00:00', '2026-05-20 00:00:00', 'probetype', 22, 22, 'DMP Flex + MAG RF');", suppressTransaction: false); 


        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"DELETE FROM options WHERE ""group"" = 'probetype' AND value_int IN (21, 22);");
        }
    }
}
