namespace Valdelio.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Sqlite;

    public partial class RunningConfigurationTimestamp : Migration
    {
    }
}
