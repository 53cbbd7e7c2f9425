/*
 * Creates the SQLite tables that store scheduled actions and link each action to any number of
 * contacts, and removes them again on rollback. Up creates scheduled_actions first because the
 * link table's foreign key refers to it, and the contacts table must already exist for the second
 * foreign key. Down undoes the same steps in reverse.
 */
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
            // Only the three timestamps and device_numbers accept null, so every insert must
            // supply all the other columns. Integer columns map to long. SQLite gives the declared
            // type "bool" numeric affinity.
            migrationBuilder.CreateTable(
                name: "scheduled_actions",
                columns: table => new {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    updated_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    deleted_at = table.Column<DateTime>(type: "datetime", nullable: true),
                    occurrence = table.Column<long>(type: "INTEGER", nullable: false),
                    repetition = table.Column<long>(type: "INTEGER", nullable: false),
                    time_of_day = table.Column<long>(type: "INTEGER", nullable: false),
                    start_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    device_numbers = table.Column<string>(type: "TEXT", nullable: true),
                    action_type = table.Column<long>(type: "INTEGER", nullable: false),
                    device_type = table.Column<long>(type: "INTEGER", nullable: false),
                    device_all = table.Column<bool>(type: "bool", nullable: false),
                    report_type = table.Column<long>(type: "INTEGER", nullable: false),
                    email = table.Column<bool>(type: "bool", nullable: false),
                    print = table.Column<bool>(type: "bool", nullable: false),
                    misfire_instruction = table.Column<long>(type: "INTEGER", nullable: false),
                    executed_on = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table => {
                    // With the Autoincrement annotation, SQLite assigns each id and never reuses
                    // one from a deleted row. For example, after rows 1–3 exist and row 3 is
                    // deleted, the next row still gets 4.
                    table.PrimaryKey("PK_scheduled_actions", x => x.id);
                });

            // Link table keyed on the contact/action pair; deleting an action or a contact deletes
            // its links.
            migrationBuilder.CreateTable(
                name: "scheduled_actions_contacts",
                columns: table => new {
                    scheduled_action_id = table.Column<long>(type: "INTEGER", nullable: false),
                    contact_id = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table => {
                    // With the composite key, a contact can be linked to a given action at most
                    // once, so inserting the same (action, contact) pair a second time fails.
                    table.PrimaryKey("PK_scheduled_actions_contacts", x => new { x.scheduled_action_id, x.contact_id });
                    // This key refers to contacts.id, so the contacts table must exist before this
                    // migration runs. When SQLite enforces foreign keys, each contact_id must also
                    // match an existing contact.
                    table.ForeignKey(
                        name: "FK_scheduled_actions_contacts_contacts_contact_id",
                        column: x => x.contact_id,
                        principalTable: "contacts",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    // This works only because scheduled_actions was created earlier in Up.
                    table.ForeignKey(
                        name: "FK_scheduled_actions_contacts_scheduled_actions_scheduled_action_id",
                        column: x => x.scheduled_action_id,
                        principalTable: "scheduled_actions",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Lookups by contact use this index; lookups by action use the primary key.
            migrationBuilder.CreateIndex(
                name: "IX_scheduled_actions_contacts_contact_id",
                table: "scheduled_actions_contacts",
                column: "contact_id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder) {
            // Dropped in the reverse order of creation: the link table refers to scheduled_actions.
            migrationBuilder.DropTable(
                name: "scheduled_actions_contacts");

            // Dropping this table discards every stored action. The contacts themselves are left
            // as they are.
            migrationBuilder.DropTable(
                name: "scheduled_actions");
        }
    }
}
