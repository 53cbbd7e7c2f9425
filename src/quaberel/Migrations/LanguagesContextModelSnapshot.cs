/*
 * Records the Entity Framework Core model of LanguagesContext as the migration tooling last saw
 * it. The tooling compares the current model against this snapshot to produce each new migration,
 * and Program.Main applies those migrations at startup. Two tables are described: dictionaries,
 * with an id, 24 varchar language columns lang0 to lang23 and a type, and languages, with id,
 * code, enabled flag, language name and password. The snapshot has to match the latest migration,
 * so changes come from regenerating it together with a migration rather than from editing it
 * alone.
 */
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace quaberel.Migrations
{
    [DbContext(typeof(LanguagesContext))]
    partial class LanguagesContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");


            modelBuilder.Entity("Maglink.Dbsch.Dictionaries", b =>
            {
                // A long key with ValueGeneratedOnAdd maps to an SQLite INTEGER primary key, so
                // the database assigns id on insert when none is given.
                b.Property<long>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("id")
                    .HasColumnType("INTEGER");


                // Properties are listed in ordinal string order, which is why Lang10 to Lang19 sit
                // between Lang1 and Lang2.
                b.Property<string>("Lang0")
                    .HasColumnName("lang0")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang1")
                    .HasColumnName("lang1")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang10")
                    .HasColumnName("lang10")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang11")
                    .HasColumnName("lang11")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang12")
                    .HasColumnName("lang12")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang13")
                    .HasColumnName("lang13")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang14")
                    .HasColumnName("lang14")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang15")
                    .HasColumnName("lang15")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang16")
                    .HasColumnName("lang16")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang17")
                    .HasColumnName("lang17")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang18")
                    .HasColumnName("lang18")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang19")
                    .HasColumnName("lang19")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang2")
                    .HasColumnName("lang2")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang20")
                    .HasColumnName("lang20")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang21")
                    .HasColumnName("lang21")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang22")
                    .HasColumnName("lang22")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang23")
                    .HasColumnName("lang23")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang3")
                    .HasColumnName("lang3")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang4")
                    .HasColumnName("lang4")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang5")
                    .HasColumnName("lang5")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang6")
                    .HasColumnName("lang6")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang7")
                    .HasColumnName("lang7")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang8")
                    .HasColumnName("lang8")
                    .HasColumnType("varchar(255)");


                b.Property<string>("Lang9")
                    .HasColumnName("lang9")
                    .HasColumnType("varchar(255)");


                // Type is a non-nullable INTEGER, while every lang column is a nullable
                // varchar(255) because no string property here is marked IsRequired.
                b.Property<long>("Type")
                    .HasColumnName("type")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // The two named indexes serve lookups by lang0 text and by type; their names must
                // match the ones the migrations created.
                b.HasIndex("Lang0")
                    .HasDatabaseName("idx_dictionaries_lang0");

                b.HasIndex("Type")
                    .HasDatabaseName("idx_dictionaries_type");

                // ToTable fixes the table names as dictionaries and languages, independent of the
                // entity type names.
                b.ToTable("dictionaries");
            });


            modelBuilder.Entity("Maglink.Dbsch.Languages", b =>
            {
                b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                    .HasColumnType("INTEGER");

                b.Property<string>("Code")
                        .HasColumnName("code")
                    .HasColumnType("varchar(255)");


                // Enabled is stored as a 64-bit INTEGER rather than a boolean, so code reads and
                // writes it as a number.
                b.Property<long>("Enabled")
                        .HasColumnName("enabled")
                    .HasColumnType("INTEGER");


                b.Property<string>("Language")
                        .HasColumnName("language")
                    .HasColumnType("varchar(255)");

                // Password has no HasColumnName, so its column keeps the property name Password
                // with SQLite TEXT type, unlike the lower-case columns around it.
                b.Property<string>("Password")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.ToTable("languages");
            });
#pragma warning restore 612, 618
        }
    }
}
