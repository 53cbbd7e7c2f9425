using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations;

[DbContext(typeof(DataContext))]
[Migration("20200923123805_AddReconciliation")]
public partial class AddReconciliation : Migration
{
}
