using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20220610233502_AddAnalogProbeSetup")]
    public partial class AddAnalogProbeSetup : Migration
    {
    }
}
