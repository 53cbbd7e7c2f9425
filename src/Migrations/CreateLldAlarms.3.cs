using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20220202101900_CreateLldAlarms")]
    public partial class CreateLldAlarms : Migration
    {
    }
}
