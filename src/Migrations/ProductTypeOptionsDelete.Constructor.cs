/*
 * Declares part of an Entity Framework Core migration class, adding a public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations
{
    public partial class ProductTypeOptionsDelete : Migration
    {
        /// <summary>
        /// Takes no arguments, and its body is empty.
        /// </summary>
        public ProductTypeOptionsDelete()
        {
        }
    }
}
