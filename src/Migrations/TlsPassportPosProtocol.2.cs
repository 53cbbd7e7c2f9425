using Microsoft.EntityFrameworkCore.Migrations;
namespace Valdelio.Migrations
{
    public partial class TlsPassportPosProtocol : Migration
    {
    }
}
