namespace Valdelio.Migrations;

using Valdelio.Dbsch;
using Valdelio.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

[DbContext(typeof(DataContext))]
[Migration("20240327180433_DataRetention")]
public partial class DataRetention : Migration
{
}
