#nullable disable

using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20250602081235_AddTls250Pos")]
    public partial class AddTls250Pos : Migration
    {
    }
}
