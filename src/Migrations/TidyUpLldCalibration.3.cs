/*
 * Declares an Entity Framework Core migration tied to DataContext through its attributes, with the
 * migration id given as a timestamp followed by a name; this partial class adds only a
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20220606101018_TidyUpLldCalibration")]
    public partial class TidyUpLldCalibration : Migration
    {
        /// <summary>
        /// The empty parameterless constructor only runs the base Migration constructor and sets no
        /// state.
        /// </summary>
        public TidyUpLldCalibration()
        {
        }
    }
}
