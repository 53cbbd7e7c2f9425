using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(Dbsch.DataContext))]
    [Migration("20220124130842_CreateLldLeakages")]
    public partial class CreateLldLeakages : Migration
    {
    }
}
