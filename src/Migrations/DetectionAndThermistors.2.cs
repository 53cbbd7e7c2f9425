using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Valdelio.Dbsch;

#nullable disable

namespace Valdelio.Migrations;

[DbContext(typeof(DataContext))]
[Migration("20230417101059_DetectionAndThermistors")]
public partial class DetectionAndThermistors: Migration {}
