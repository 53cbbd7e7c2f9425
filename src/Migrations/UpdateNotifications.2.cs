using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20240329114954_UpdateNotifications")]
    public partial class UpdateNotifications : Migration
    {
    }
}
