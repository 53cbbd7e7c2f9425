using Microsoft.EntityFrameworkCore;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    public partial class TwoPosHoseSale : Migration
    {
    }
}
