#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Dbsch.DataContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20260710060807_Add3gphNoTest")]
    public partial class Add3gphNoTest : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
