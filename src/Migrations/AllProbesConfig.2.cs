using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations;

public partial class AllProbesConfig : Migration
{
}
