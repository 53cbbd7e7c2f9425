/*
 * Declares an empty public parameterless constructor for the AddSolidProduct migration;
 * construction just runs the Migration base constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    public partial class AddSolidProduct : Migration
    {
        public AddSolidProduct()
        {
        }
    }
}
