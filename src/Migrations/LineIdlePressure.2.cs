using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    /// <inheritdoc />
    public partial class LineIdlePressure : Migration
    {
    }
}
