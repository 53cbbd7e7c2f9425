/*
 * Declares part of an Entity Framework Core model snapshot class, adding only an empty public
 * constructor.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
namespace Valdelio.Migrations
{
    partial class DataContextModelSnapshot : ModelSnapshot
    {
        public DataContextModelSnapshot()
        {
        }
    }
}
