using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(Valdelio.Dbsch.DataContext))]
    [Migration("20240410131516_ProductGroupUpdate")]
    public partial class ProductGroupUpdate : Migration
    {

    }
}
