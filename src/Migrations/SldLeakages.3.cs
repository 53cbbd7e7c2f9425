using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Valdelio.Dbsch;

#nullable disable

namespace Valdelio.Migrations
{
    public partial class SldLeakages : Migration
    {
    }
}
