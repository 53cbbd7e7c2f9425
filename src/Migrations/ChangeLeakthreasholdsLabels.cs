/*
 * Entity Framework Core migration that overwrites the real value of the leakthresholds option rows
 * whose integer value is 0, 1 or 2.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Valdelio.Dbsch;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20231204111225_ChangeLeakthreasholdsLabels")]
    public partial class ChangeLeakthreasholdsLabels : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The table and group names are double-quoted because "group" is an SQL keyword. Rows
            // with other integer values stay unchanged, and a missing row makes its statement
            // update nothing.
            migrationBuilder.Sql(@"UPDATE ""options"" SET value_real = 0.378541 WHERE ""group"" = 'leakthresholds' AND value_int = 0;
                UPDATE ""options"" SET value_real = 0.757082 WHERE ""group"" = 'leakthresholds' AND value_int = 1;
                UPDATE ""options"" SET value_real = 11.356235 WHERE ""group"" = 'leakthresholds' AND value_int = 2;");
        }

        /// <summary>
        /// Rolling back does nothing, so the new real values stay in place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
