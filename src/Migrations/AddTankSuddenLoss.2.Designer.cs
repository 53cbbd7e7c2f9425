using Valdelio.Dbsch;
using Valdelio.Domain;
using Valdelio.Domain.EqmtLog;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using  Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Valdelio.Dbsch.Es;
using Valdelio.Domain.Sch.Es;
#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20220807151350_AddTankSuddenLoss")]
    public partial class AddTankSuddenLoss : Migration
    {
    }
}
