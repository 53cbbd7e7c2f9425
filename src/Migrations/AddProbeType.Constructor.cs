/*
 * Declares part of an Entity Framework Core migration class and gives it a public constructor that
 * takes no arguments.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Sqlite.Migrations.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Valdelio.Dbsch;

namespace Valdelio.Migrations
{
    public partial class AddProbeType : Migration
    {
        /// <summary>
        /// Does no work of its own beyond the base Migration constructor, so the class can be
        /// created without arguments.
        /// </summary>
        public AddProbeType ()
        {
        }
        
    }    // end class
}        // end namespace
