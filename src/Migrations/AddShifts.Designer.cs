using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Valdelio.Migrations
{
    [DbContext(typeof(DataContext))]
    [Migration("20200701134708_AddShifts")]
    partial class AddShifts
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.4");

            modelBuilder.Entity("Maglink.Dbsch.Contacts", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Email")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("email");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("name");

                    b.Property<string>("Phone")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("phone");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_contacts_deleted_at");

                    b.ToTable("contacts");
                });

            modelBuilder.Entity("Maglink.Dbsch.Countries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<string>("CountryCode")
                        .HasColumnType("TEXT")
                        .HasColumnName("country_code");

                    b.Property<string>("CountryDesc")
                        .HasColumnType("TEXT")
                        .HasColumnName("country_desc");

                    b.HasKey("Id");

                    b.HasIndex("CountryCode")
                        .IsUnique();

                    b.ToTable("countries");
                });

            modelBuilder.Entity("Maglink.Dbsch.Deliveries", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<bool>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double>("DeliveryDensity")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_density");

                    b.Property<double>("DeliveryNetVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");

                    b.Property<double>("DeliveryTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_temperature");

                    b.Property<double>("DeliveryWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_weight");

                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    b.Property<double?>("FinalDeliveredVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume");

                    b.Property<double?>("FinalProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_level");

                    b.Property<double?>("FinalProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_volume");

                    b.Property<double?>("FinalProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_volume_comp");

                    b.Property<long?>("FinalTankStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("final_tank_status");

                    b.Property<double?>("FinalTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_temperature");

                    b.Property<long?>("FinalTime")
                        .HasColumnType("bigint")
                        .HasColumnName("final_time");

                    b.Property<double?>("FinalWaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("final_water_level");

                    b.Property<double?>("FinalWaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_water_volume");

                    b.Property<double?>("InitialProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_level");

                    b.Property<double?>("InitialProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_volume");

                    b.Property<double?>("InitialProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_volume_comp");

                    b.Property<long?>("InitialTankStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("initial_tank_status");

                    b.Property<double?>("InitialTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_temperature");

                    b.Property<long?>("InitialTime")
                        .HasColumnType("bigint")
                        .HasColumnName("initial_time");

                    b.Property<double?>("InitialWaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_water_level");

                    b.Property<double?>("InitialWaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_water_volume");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_deliveries_deleted_at");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_deliveries_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_deliveries_tank_number");

                    b.ToTable("deliveries");
                });

            modelBuilder.Entity("Maglink.Dbsch.FileRecords", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<long>("DbRecordId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("db_record_id");

                    b.Property<long>("FileRecordId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("file_record_id");

                    b.Property<long>("FileType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("file_type");

                    b.Property<bool>("Updated")
                        .HasColumnType("bool")
                        .HasColumnName("updated");

                    b.HasKey("Id");

                    b.ToTable("file_records");
                });

            modelBuilder.Entity("Maglink.Dbsch.Leakages", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<bool?>("Aborted")
                        .HasColumnType("bool")
                        .HasColumnName("aborted");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double?>("FinalLeakedVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_leaked_volume");

                    b.Property<double?>("FinalProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_level");

                    b.Property<double?>("FinalProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_volume");

                    b.Property<double?>("FinalProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_volume_comp");

                    b.Property<long?>("FinalTankStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("final_tank_status");

                    b.Property<double?>("FinalTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_temperature");

                    b.Property<long?>("FinalTime")
                        .HasColumnType("bigint")
                        .HasColumnName("final_time");

                    b.Property<double?>("FinalWaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("final_water_level");

                    b.Property<double?>("FinalWaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_water_volume");

                    b.Property<double?>("HourlyLeakage")
                        .HasColumnType("REAL")
                        .HasColumnName("hourly_leakage");

                    b.Property<double?>("InitialProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_level");

                    b.Property<double?>("InitialProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_volume");

                    b.Property<double?>("InitialProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_volume_comp");

                    b.Property<long?>("InitialTankStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("initial_tank_status");

                    b.Property<double?>("InitialTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_temperature");

                    b.Property<long?>("InitialTime")
                        .HasColumnType("bigint")
                        .HasColumnName("initial_time");

                    b.Property<double?>("InitialWaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_water_level");

                    b.Property<double?>("InitialWaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_water_volume");

                    b.Property<long?>("LeakThreshold")
                        .HasColumnType("INTEGER")
                        .HasColumnName("leak_threshold");

                    b.Property<bool?>("Passed")
                        .HasColumnType("bool")
                        .HasColumnName("passed");

                    b.Property<string>("Reason")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("reason");

                    b.Property<double?>("RegressionM")
                        .HasColumnType("REAL")
                        .HasColumnName("regression_m");

                    b.Property<double?>("RegressionQ")
                        .HasColumnType("REAL")
                        .HasColumnName("regression_q");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<bool?>("Valid")
                        .HasColumnType("bool")
                        .HasColumnName("valid");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_leakages_deleted_at");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_leakages_tank_number");

                    b.ToTable("leakages");
                });

            modelBuilder.Entity("Maglink.Dbsch.Measurements", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double?>("Density")
                        .HasColumnType("REAL")
                        .HasColumnName("density");

                    b.Property<double?>("DensityComp")
                        .HasColumnType("REAL")
                        .HasColumnName("density_comp");

                    b.Property<double?>("DensityLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("density_level");

                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnType("bigint")
                        .HasColumnName("measured_on");

                    b.Property<long?>("ProbeStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_status");

                    b.Property<double?>("ProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("product_level");

                    b.Property<double?>("ProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("product_volume");

                    b.Property<double?>("ProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("product_volume_comp");

                    b.Property<long?>("TankId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_id");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<double?>("Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("temperature");

                    b.Property<double?>("TemperatureComp")
                        .HasColumnType("REAL")
                        .HasColumnName("temperature_comp");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("WaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("water_level");

                    b.Property<double?>("WaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("water_volume");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_measurements_deleted_at");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_measurements_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_measurements_tank_number");

                    b.ToTable("measurements");
                });

            modelBuilder.Entity("Maglink.Dbsch.Notifications", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("Email")
                        .HasColumnType("bool")
                        .HasColumnName("email");

                    b.Property<long?>("Key")
                        .HasColumnType("INTEGER")
                        .HasColumnName("key");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("name");

                    b.Property<bool>("Print")
                        .HasColumnType("bool")
                        .HasColumnName("print");

                    b.Property<bool>("Sms")
                        .HasColumnType("bool")
                        .HasColumnName("sms");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_notifications_deleted_at");

                    b.ToTable("notifications");
                });

            modelBuilder.Entity("Maglink.Dbsch.NotificationsContacts", b =>
                {
                    b.Property<long>("NotificationId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("notification_id");

                    b.Property<long>("ContactId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("contact_id");

                    b.HasKey("NotificationId", "ContactId");

                    b.ToTable("notifications_contacts");
                });

            modelBuilder.Entity("Maglink.Dbsch.Options", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("description");

                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");

                    b.Property<string>("Json")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("json");

                    b.Property<long?>("Order")
                        .HasColumnType("INTEGER")
                        .HasColumnName("order");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<long?>("ValueDateTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("value_date_time");

                    b.Property<long?>("ValueInt")
                        .HasColumnType("INTEGER")
                        .HasColumnName("value_int");

                    b.Property<double?>("ValueReal")
                        .HasColumnType("REAL")
                        .HasColumnName("value_real");

                    b.Property<string>("ValueText")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("value_text");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_options_deleted_at");

                    b.ToTable("options");
                });

            modelBuilder.Entity("Maglink.Dbsch.ProductTypes", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<double?>("CoeffComp")
                        .HasColumnType("REAL")
                        .HasColumnName("coeff_comp");

                    b.Property<long?>("GilbarcoCode")
                        .HasColumnType("INTEGER")
                        .HasColumnName("gilbarco_code");

                    b.Property<long?>("Key")
                        .HasColumnType("INTEGER")
                        .HasColumnName("key");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("name");

                    b.HasKey("Id");

                    b.HasIndex("Key")
                        .HasDatabaseName("idx_product_types_key");

                    b.ToTable("product_types");
                });

            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("Internal")
                        .HasColumnType("bool")
                        .HasColumnName("internal");

                    b.Property<long?>("RelayNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("relay_number");

                    b.Property<long?>("TanksId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_id");

                    b.Property<long?>("TriggerStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("trigger_status");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_relays_deleted_at");

                    b.HasIndex("TanksId");

                    b.ToTable("relays");
                });

            modelBuilder.Entity("Maglink.Dbsch.Sales", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<bool>("Complete")
                        .HasColumnType("bool")
                        .HasColumnName("complete");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<double?>("CumulativeVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("cumulative_volume");

                    b.Property<long?>("DelayB")
                        .HasColumnType("INTEGER")
                        .HasColumnName("delay_b");

                    b.Property<long?>("DelayC")
                        .HasColumnType("INTEGER")
                        .HasColumnName("delay_c");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<long?>("ErrorsFlagsB")
                        .HasColumnType("INTEGER")
                        .HasColumnName("errors_flags_b");

                    b.Property<long?>("ErrorsFlagsC")
                        .HasColumnType("INTEGER")
                        .HasColumnName("errors_flags_c");

                    b.Property<long?>("EventId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("event_id");

                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    b.Property<long?>("FuelingPosition")
                        .HasColumnType("INTEGER")
                        .HasColumnName("fueling_position");

                    b.Property<long?>("MeterId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("meter_id");

                    b.Property<long?>("TimeB")
                        .HasColumnType("bigint")
                        .HasColumnName("time_b");

                    b.Property<long?>("TimeC")
                        .HasColumnType("bigint")
                        .HasColumnName("time_c");

                    b.Property<double?>("TransactionVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("transaction_volume");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_sales_deleted_at");

                    b.HasIndex("FuelingPosition")
                        .HasDatabaseName("idx_sales_open");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_sales_eltano");

                    b.ToTable("sales");
                });

            modelBuilder.Entity("Maglink.Dbsch.Settings", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("description");

                    b.Property<string>("Group")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group");

                    b.Property<string>("Key")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("key");

                    b.Property<long?>("Sequence")
                        .HasColumnType("INTEGER")
                        .HasColumnName("sequence");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<DateTime?>("ValueDateTime")
                        .HasColumnType("datetime")
                        .HasColumnName("value_date_time");

                    b.Property<long?>("ValueInt")
                        .HasColumnType("INTEGER")
                        .HasColumnName("value_int");

                    b.Property<double?>("ValueReal")
                        .HasColumnType("REAL")
                        .HasColumnName("value_real");

                    b.Property<string>("ValueText")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("value_text");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_settings_deleted_at");

                    b.ToTable("settings");
                });

            modelBuilder.Entity("Maglink.Dbsch.Shifts", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    b.Property<double?>("FinalDeliveryVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume");

                    b.Property<double?>("FinalDeliveryVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("final_delivered_volume_comp");

                    b.Property<double?>("FinalProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_level");

                    b.Property<double?>("FinalProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_volume");

                    b.Property<double?>("FinalProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_volume_comp");

                    b.Property<double?>("FinalProductWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("final_product_weight");

                    b.Property<double?>("FinalTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("final_temperature");

                    b.Property<long?>("FinalTime")
                        .HasColumnType("bigint")
                        .HasColumnName("final_time");

                    b.Property<double?>("FinalUllage")
                        .HasColumnType("REAL")
                        .HasColumnName("final_ullage");

                    b.Property<double?>("FinalWaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("final_water_level");

                    b.Property<double?>("FinalWaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("final_water_volume");

                    b.Property<double?>("InitialProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_level");

                    b.Property<double?>("InitialProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_volume");

                    b.Property<double?>("InitialProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_volume_comp");

                    b.Property<double?>("InitialProductWeight")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_product_weight");

                    b.Property<double?>("InitialTemperature")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_temperature");

                    b.Property<long?>("InitialTime")
                        .HasColumnType("bigint")
                        .HasColumnName("initial_time");

                    b.Property<double?>("InitialUllage")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_ullage");

                    b.Property<double?>("InitialWaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_water_level");

                    b.Property<double?>("InitialWaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("initial_water_volume");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_shifts_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_shifts_tank_number");

                    b.ToTable("shifts");
                });

            modelBuilder.Entity("Maglink.Dbsch.Spoolers", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<string>("Body")
                        .HasColumnType("TEXT")
                        .HasColumnName("body");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Email")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("email");

                    b.Property<long>("Method")
                        .HasColumnType("INTEGER")
                        .HasColumnName("method");

                    b.Property<string>("Subject")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("subject");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<long>("Valid")
                        .HasColumnType("bigint")
                        .HasColumnName("valid");

                    b.HasKey("Id");

                    b.ToTable("spoolers");
                });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double?>("DiffImportUnit")
                        .HasColumnType("REAL")
                        .HasColumnName("diff_import_unit");

                    b.Property<double?>("DiffLt")
                        .HasColumnType("REAL")
                        .HasColumnName("diff_lt");

                    b.Property<double?>("LevelImportUnit")
                        .HasColumnType("REAL")
                        .HasColumnName("level_import_unit");

                    b.Property<double?>("LevelMm")
                        .HasColumnType("REAL")
                        .HasColumnName("level_mm");

                    b.Property<long?>("StraptablesId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("straptable_id");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("VolumeImportUnit")
                        .HasColumnType("REAL")
                        .HasColumnName("volume_import_unit");

                    b.Property<double?>("VolumeLt")
                        .HasColumnType("REAL")
                        .HasColumnName("volume_lt");

                    b.HasKey("Id");

                    b.HasIndex("StraptablesId")
                        .HasDatabaseName("idx_straptable_details");

                    b.ToTable("straptable_details");
                });

            modelBuilder.Entity("Maglink.Dbsch.Straptables", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<long?>("DecimalSeparator")
                        .HasColumnType("INTEGER")
                        .HasColumnName("decimal_separator");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<long?>("FieldSeparator")
                        .HasColumnType("INTEGER")
                        .HasColumnName("field_separator");

                    b.Property<string>("Filename")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("filename");

                    b.Property<long?>("LevelUnit")
                        .HasColumnType("INTEGER")
                        .HasColumnName("level_unit");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<long?>("UploadedOn")
                        .HasColumnType("INTEGER")
                        .HasColumnName("uploaded_on");

                    b.Property<long?>("VolumeUnit")
                        .HasColumnType("INTEGER")
                        .HasColumnName("volume_unit");

                    b.HasKey("Id");

                    b.ToTable("straptables");
                });

            modelBuilder.Entity("Maglink.Dbsch.TankAlarms", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<long?>("AckStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("ack_status");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<double?>("Density")
                        .HasColumnType("REAL")
                        .HasColumnName("density");

                    b.Property<double?>("DensityComp")
                        .HasColumnType("REAL")
                        .HasColumnName("density_comp");

                    b.Property<double?>("DensityLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("density_level");

                    b.Property<long?>("EltanoOn")
                        .HasColumnType("bigint")
                        .HasColumnName("eltano_on");

                    b.Property<long?>("MeasuredOn")
                        .HasColumnType("bigint")
                        .HasColumnName("measured_on");

                    b.Property<long?>("ProbeStatus")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_status");

                    b.Property<long>("ProbeStatusClear")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_status_clear");

                    b.Property<long>("ProbeStatusSet")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_status_set");

                    b.Property<double?>("ProductLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("product_level");

                    b.Property<double?>("ProductVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("product_volume");

                    b.Property<double?>("ProductVolumeComp")
                        .HasColumnType("REAL")
                        .HasColumnName("product_volume_comp");

                    b.Property<long?>("TankId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_id");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<double?>("Temperature")
                        .HasColumnType("REAL")
                        .HasColumnName("temperature");

                    b.Property<long?>("TemperatureComp")
                        .HasColumnType("INTEGER")
                        .HasColumnName("temperature_comp");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("WaterLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("water_level");

                    b.Property<double?>("WaterVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("water_volume");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_tank_alarms_deleted_at");

                    b.HasIndex("Id")
                        .HasDatabaseName("idx_tank_alarms_eltano");

                    b.HasIndex("TankNumber")
                        .HasDatabaseName("idx_tank_alarms_tank_number");

                    b.ToTable("tank_alarms");
                });

            modelBuilder.Entity("Maglink.Dbsch.TankGroups", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<string>("GroupDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("group_description");

                    b.Property<long?>("GroupNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("group_number");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_tank_groups_deleted_at");

                    b.ToTable("tank_groups");
                });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<double?>("AefT1Inner")
                        .HasColumnType("REAL")
                        .HasColumnName("aef_t1_inner");

                    b.Property<double?>("AefT1Outer")
                        .HasColumnType("REAL")
                        .HasColumnName("aef_t1_outer");

                    b.Property<double?>("AefT2Inner")
                        .HasColumnType("REAL")
                        .HasColumnName("aef_t2_inner");

                    b.Property<double?>("AefT2Outer")
                        .HasColumnType("REAL")
                        .HasColumnName("aef_t2_outer");

                    b.Property<double?>("AlarmH")
                        .HasColumnType("REAL")
                        .HasColumnName("alarm_h");

                    b.Property<double?>("AlarmHh")
                        .HasColumnType("REAL")
                        .HasColumnName("alarm_hh");

                    b.Property<double?>("AlarmL")
                        .HasColumnType("REAL")
                        .HasColumnName("alarm_l");

                    b.Property<double?>("AlarmLl")
                        .HasColumnType("REAL")
                        .HasColumnName("alarm_ll");

                    b.Property<double?>("AlarmWater")
                        .HasColumnType("REAL")
                        .HasColumnName("alarm_water");

                    b.Property<string>("AutoCalibrationEnabled")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("auto_calibration_enabled");

                    b.Property<DateTime?>("CreatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("deleted_at");

                    b.Property<long?>("DeliveryEnding")
                        .HasColumnType("INTEGER")
                        .HasColumnName("delivery_ending");

                    b.Property<long?>("DeliveryStarting")
                        .HasColumnType("INTEGER")
                        .HasColumnName("delivery_starting");

                    b.Property<double?>("DeliveryThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("delivery_threshold");

                    b.Property<double?>("DensityCompManual")
                        .HasColumnType("REAL")
                        .HasColumnName("density_comp_manual");

                    b.Property<double?>("DensityManual")
                        .HasColumnType("REAL")
                        .HasColumnName("density_manual");

                    b.Property<bool>("Enabled")
                        .HasColumnType("bool")
                        .HasColumnName("enabled");

                    b.Property<double?>("MaxLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("max_level");

                    b.Property<double?>("MaxVolume")
                        .HasColumnType("REAL")
                        .HasColumnName("max_volume");

                    b.Property<double?>("OffsetProduct")
                        .HasColumnType("REAL")
                        .HasColumnName("offset_product");

                    b.Property<double?>("OffsetWater")
                        .HasColumnType("REAL")
                        .HasColumnName("offset_water");

                    b.Property<long?>("ProbeType")
                        .HasColumnType("INTEGER")
                        .HasColumnName("probe_type");

                    b.Property<long?>("ProductFamily")
                        .HasColumnType("INTEGER")
                        .HasColumnName("product_family");

                    b.Property<string>("Serial")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("serial");

                    b.Property<double?>("StaticLeakageThreshold")
                        .HasColumnType("REAL")
                        .HasColumnName("static_leakage_threshold");

                    b.Property<long?>("StraptableId")
                        .HasColumnType("INTEGER")
                        .HasColumnName("straptable_id");

                    b.Property<string>("TankDescription")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("tank_description");

                    b.Property<long?>("TankGroup")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_group");

                    b.Property<long?>("TankNumber")
                        .HasColumnType("INTEGER")
                        .HasColumnName("tank_number");

                    b.Property<DateTime?>("UpdatedAt")
                        .HasColumnType("datetime")
                        .HasColumnName("updated_at");

                    b.Property<double?>("WaterMinFloatLevel")
                        .HasColumnType("REAL")
                        .HasColumnName("water_min_float_level");

                    b.Property<long?>("WorkingCapacity")
                        .HasColumnType("INTEGER")
                        .HasColumnName("working_capacity");

                    b.HasKey("Id");

                    b.HasIndex("DeletedAt")
                        .HasDatabaseName("idx_tanks_deleted_at");

                    b.HasIndex("StraptableId");

                    b.ToTable("tanks");
                });

            modelBuilder.Entity("Maglink.Dbsch.Users", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasColumnName("id");

                    b.Property<bool>("IsAdmin")
                        .HasColumnType("bool")
                        .HasColumnName("is_admin");

                    b.Property<bool>("IsSuperAdmin")
                        .HasColumnType("bool")
                        .HasColumnName("is_super_admin");

                    b.Property<string>("Password")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("password");

                    b.Property<string>("Token")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("token");

                    b.Property<string>("Username")
                        .HasColumnType("varchar(255)")
                        .HasColumnName("username");

                    b.HasKey("Id");

                    b.ToTable("users");
                });

            modelBuilder.Entity("Maglink.Dbsch.Relays", b =>
                {
                    b.HasOne("Maglink.Dbsch.Tanks", null)
                        .WithMany("Relays")
                        .HasForeignKey("TanksId");
                });

            modelBuilder.Entity("Maglink.Dbsch.StraptableDetails", b =>
                {
                    b.HasOne("Maglink.Dbsch.Straptables", null)
                        .WithMany("Details")
                        .HasForeignKey("StraptablesId");
                });

            modelBuilder.Entity("Maglink.Dbsch.Tanks", b =>
                {
                    b.HasOne("Maglink.Dbsch.Straptables", "Straptable")
                        .WithMany()
                        .HasForeignKey("StraptableId");
                });
#pragma warning restore 612, 618
        }
    }
}
