using System;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Valdelio.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(DataContext))]
    [Migration("20240702220852_AddScheduledActions")]
    public partial class AddScheduledActions : Migration {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder) {
            // Every id column except task_id is non-nullable with no foreign key, so rows must
            // carry real ids but nothing checks they exist.
            migrationBuilder.CreateTable(
                name: "scheduled_actions",
                columns: table => new {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    datetime_created = table.Column<DateTime>(type: "datetime", nullable: true),
                    datetime_updated = table.Column<DateTime>(type: "datetime", nullable: true),
                    datetime_planned = table.Column<DateTime>(type: "datetime", nullable: true),
                    profile_id = table.Column<long>(type: "INTEGER", nullable: false),
                    contact_list_id = table.Column<long>(type: "INTEGER", nullable: false),
                    template_id = table.Column<long>(type: "INTEGER", nullable: false),
                    customer_id = table.Column<long>(type: "INTEGER", nullable: false),
                    instance_id = table.Column<long>(type: "INTEGER", nullable: false),
                    completed = table.Column<bool>(type: "bool", nullable: false),
                    task_id = table.Column<string>(type: "varchar(255)", nullable: true),
                    community_id = table.Column<long>(type: "INTEGER", nullable: false),
                    on_email = table.Column<bool>(type: "bool", nullable: false),
                    on_sms = table.Column<bool>(type: "bool", nullable: false),
                    execution_id = table.Column<long>(type: "INTEGER", nullable: false),
                    total_items = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table => {
                    // With Sqlite:Autoincrement, SQLite never reuses an id, even after the highest
                    // row is deleted.
                    table.PrimaryKey("PK_scheduled_actions", x => x.id);
                });

            // Link table with no primary key and no foreign keys, so the database itself neither
            // blocks duplicate contact/action pairs nor rows pointing at missing contacts or
            // actions.
            migrationBuilder.CreateTable(
                name: "scheduled_actions_contacts",
                columns: table => new {
                    contact_id = table.Column<long>(type: "INTEGER", nullable: false),
                    scheduled_action_id = table.Column<long>(type: "INTEGER", nullable: false)
                });

            // Only contact_id is indexed; lookups by scheduled_action_id scan the whole link
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_scheduled_actions_contacts_contact_id",
                table: "scheduled_actions_contacts",
                column: "contact_id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder) {
            // Dropped in the reverse order of creation; nothing here ties the two tables together,
            // so this order follows the pairing rather than a constraint.
            migrationBuilder.DropTable(
                name: "scheduled_actions_contacts");

            migrationBuilder.DropTable(
                name: "scheduled_actions");
        }
    }
}
