#pragma warning disable CS8981, IDE1006 // Nombres CI de tipos de esquemas de base de datos

using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20241211123138_AddLimStpLocation")]
    partial class AddLimStpLocation
    {
    }
}
#pragma warning restore CS8981, IDE1006 // Nombres CI de tipos de esquemas de base de datos
