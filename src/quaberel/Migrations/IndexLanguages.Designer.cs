using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace quaberel.Migrations
{
    [DbContext(typeof(LanguagesContext))]
    [Migration("20210411201125_IndexLanguages")]
    partial class IndexLanguages
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            modelBuilder.Entity("Maglink.Dbsch.Dictionaries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<string>("Lang0")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang0");

                    b.Property<string>("Lang1")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang1");

                    b.Property<string>("Lang10")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang10");

                    b.Property<string>("Lang11")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang11");

                    b.Property<string>("Lang12")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang12");

                    b.Property<string>("Lang13")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang13");

                    b.Property<string>("Lang14")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang14");

                    b.Property<string>("Lang15")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang15");

                    b.Property<string>("Lang16")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang16");

                    b.Property<string>("Lang17")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang17");

                    b.Property<string>("Lang18")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang18");

                    b.Property<string>("Lang19")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang19");

                    b.Property<string>("Lang2")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang2");

                    b.Property<string>("Lang20")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang20");

                    b.Property<string>("Lang21")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang21");

                    b.Property<string>("Lang22")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang22");

                    b.Property<string>("Lang23")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang23");

                    b.Property<string>("Lang3")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang3");

                    b.Property<string>("Lang4")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang4");

                    b.Property<string>("Lang5")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang5");

                    b.Property<string>("Lang6")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang6");

                    b.Property<string>("Lang7")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang7");

                    b.Property<string>("Lang8")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang8");

                    b.Property<string>("Lang9")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("lang9");

                    b.Property<long>("Type")
                        .HasColumnType("INTEGER")
                        .HasColumnName("type");

                    b.HasKey("Id");

                    b.HasIndex("Lang0")
                        .HasDatabaseName("idx_dictionaries_lang0");

                    b.HasIndex("Type")
                        .HasDatabaseName("idx_dictionaries_type");

                    b.ToTable("dictionaries");
                });

            modelBuilder.Entity("Maglink.Dbsch.Languages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<string>("Code")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("code");

                    b.Property<long>("Enabled")
                        .HasColumnType("INTEGER")
                        .HasColumnName("enabled");

                    b.Property<string>("Language")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("language");

                    b.HasKey("Id");

                    b.ToTable("languages");
                });
#pragma warning restore 612, 618
        }
    }
}
