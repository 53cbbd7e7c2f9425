/*
 * An Entity Framework Core migration for the llds table. Up renames four line-calibration columns
 * to dump1 through dump4 with raw SQL, which keeps their data. Down adds the four original columns
 * back as new columns and leaves the dump columns as they are.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Valdelio.Dbsch;

#nullable disable

namespace Valdelio.Migrations;
	#pragma warning restore
	
		[DbContext(typeof(DataContext))]
		[Migration("20220606101018_TidyUpLldCalibration")]
		public partial class TidyUpLldCalibration : Migration
		{
			/// <summary>
			/// Each rename is a separate Sql operation; suppressTransaction false lets it run
			/// inside the migration's transaction when the provider uses one.
			/// </summary>
			protected override void Up(MigrationBuilder migrationBuilder) {
				// rename instead of dropping so that we can restore if needs be

				migrationBuilder.Sql ( $"ALTER TABLE llds RENAME COLUMN line_calibration_process_cycles TO dump1", suppressTransaction: false ); 
				migrationBuilder.Sql ( $"ALTER TABLE llds RENAME COLUMN line_calibration_process_start_on TO dump2", suppressTransaction: false ); 
				migrationBuilder.Sql ( $"ALTER TABLE llds RENAME COLUMN line_calibration_process_status TO dump3", suppressTransaction: false ); 
				migrationBuilder.Sql ( $"ALTER TABLE llds RENAME COLUMN line_calibration_process_stop_on TO dump4", suppressTransaction: false ); 
			}

			protected override void Down(MigrationBuilder migrationBuilder) {
				// The integer columns are non-nullable, so defaultValue 0 fills them on existing
				// rows; the bigint columns are nullable and start as null.
				migrationBuilder.AddColumn<int>(                       name: "line_calibration_process_cycles"  , table: "llds", type: "INTEGER", nullable: false, defaultValue:    0 );
				migrationBuilder.AddColumn<long>(                      name: "line_calibration_process_start_on" , table: "llds", type: "bigint" , nullable: true                     );  
				migrationBuilder.AddColumn<int>(                       name: "line_calibration_process_status"  , table: "llds", type: "INTEGER", nullable: false, defaultValue:    0 );
				migrationBuilder.AddColumn<long>(                      name: "line_calibration_process_stop_on"  , table: "llds", type: "bigint" , nullable: true                     );
			}
		}

#pragma warning restore
