/*
 * Serves notification settings and contacts from the EF Core DataContext, converting between
 * entities and API models with AutoMapper. Reads use untracked queries. Writes load tracked
 * entities, save, and only then call UpdateRunningTimestamp, so a failed save leaves the timestamp
 * unchanged. Contact creation and deletion run under one static lock shared by every request,
 * while the notifications update does not take it. Sqlite and concurrency failures become 500
 * responses, and only the Sqlite message is logged.
 */
using AutoMapper;

using Valdelio.Helpers;
using Valdelio.Models;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers
{
    [Authorize]
    [CustomAuthorizeApi]
    [ApiController]
    [Route("api/v1")]
    public class NotificationsController : LxControllerBase
    {
        /// <summary>
        /// The lock is static because a controller instance lives for one request, so an instance
        /// field would never be shared between concurrent requests.
        /// </summary>
        private static readonly AsyncLock _lock = new();
        private readonly Dbsch.DataContext _context;
        private readonly IMapper _mapper;


        public NotificationsController(Dbsch.DataContext context, IMapper mapper, Repositories.IConfigurationRepository configRepository) : base(configRepository)

        {
            _context = context;
            _mapper = mapper;
        }


        [HttpGet("notifications")]
        public async Task<ActionResult<IEnumerable<NotificationModel>>> GetNotifications()
        {
            // Loads each notification with its join rows and the contact behind each, ordered by
            // Key. The query is untracked because the result is only mapped out.
            var notifications = await _context.Notifications
                                              .Include(n => n.Contacts)
                                              .ThenInclude(n => n.Contact)
                                              .AsNoTracking()
                                              .OrderBy(r => r.Key)
                                              .ToListAsync();

            var notificationsModel = _mapper.Map<List<NotificationModel>>(notifications);

            return notificationsModel;
        }



        [HttpPost("notifications")]
        public async Task<ActionResult> PostNotifications(List<NotificationModel> newNotifications)
        {
            // Loads tracked entities with their join rows included, so that replacing a
            // notification's Contacts collection below is seen by the change tracker.
            var dbNotificationsList = await _context.Notifications.Include(n => n.Contacts).ToListAsync();

            foreach (var dbNotification in dbNotificationsList)
            {
                // Matches by Id: request items with no stored notification are ignored, and stored
                // notifications missing from the request are left as they are.
                var n = newNotifications.Where(n => n.Id == dbNotification.Id).FirstOrDefault();
                if (n != null)
                {
                    dbNotification.Print = n.Print;
                    dbNotification.Email = n.Email;
                    dbNotification.Sms = n.Sms;

                    // Rebuilds the join collection, reusing an existing join row when a contact is
                    // kept and creating one otherwise. For example, stored contacts {1, 2} and
                    // request {2, 3} keep the row for 2, add one for 3 and drop 1 from the
                    // collection.
                    var oldContacts = dbNotification.Contacts;
                    dbNotification.Contacts = new List<Dbsch.NotificationsContacts>();

                    foreach (var contact in n.Contacts)
                    {
                        dbNotification.Contacts.Add(oldContacts?.FirstOrDefault(c => c.ContactsId == contact.Id) ?? new Dbsch.NotificationsContacts
                        {
                            ContactsId = contact.Id,
                            NotificationsId = dbNotification.Id
                        });
                    }

                    _context.Update(dbNotification);
                }

            }
            // A single save writes all matched notifications.
            try
            {
                await _context.SaveChangesAsync();
            }

            catch (Microsoft.Data.Sqlite.SqliteException exc)
            {
                Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Sqlite exception {exc.Message}");
                return StatusCode(500, new { message = "Error updating notifications" });
            }
            catch (DbUpdateConcurrencyException)
            {
                return StatusCode(500, new { message = "Error updating notifications" });
            }
            await UpdateRunningTimestamp();
             return Ok(new { message = "Notifications saved successfully" });
        }




        [HttpGet("contacts")]
        public async Task<ActionResult<IEnumerable<ContactModel>>> GetContacts()
        {
            var contacts = await _context.Contacts.AsNoTracking().OrderBy(r => r.Name).ToListAsync();

            var contactsModel = _mapper.Map<List<ContactModel>>(contacts);

            return contactsModel;
        }

        [HttpPost("contacts")]
        public async Task<ActionResult<ContactModel>> PostContacts(ContactModel contact)
        {
            // The lock makes the name lookup and the insert one step, so two concurrent posts with
            // the same name cannot both create a contact.
            using (await _lock.LockAsync())
            {
                // Contacts are matched by Name, so posting an existing name updates that contact
                // instead of adding a new one.
                var dbContact = await _context.Contacts.Where(r => r.Name == contact.Name).FirstOrDefaultAsync();

                if (dbContact == null)
                {
                    // A new contact is first saved empty, then filled from the request and written
                    // by the second save below.
                    dbContact = new Dbsch.Contacts();
                    await _context.Contacts.AddAsync(dbContact);

                    try
                    {
                        await _context.SaveChangesAsync();
                    }
                    catch (Microsoft.Data.Sqlite.SqliteException exc)
                    {
                        Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Sqlite exception {exc.Message}");
                        return StatusCode(500, new { message = "Error adding contact" });
                    }
                    catch (DbUpdateConcurrencyException)
                    {
                        return StatusCode(500, new { message = "Error adding contact" });
                    }
                }

                // Copies the request values onto the tracked entity, whether it was just created
                // or found by name.
                _mapper.Map(contact, dbContact);

                _context.Update(dbContact);

                try
                {
                    await _context.SaveChangesAsync();
                }

                catch (Microsoft.Data.Sqlite.SqliteException exc)
                {
                    Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Sqlite exception {exc.Message}");

                    return StatusCode(500, new { message = "Error adding contact" });
                }
                catch (DbUpdateConcurrencyException)
                {
                    return StatusCode(500, new { message = "Error adding contact" });
                }
                await UpdateRunningTimestamp();

                return _mapper.Map<ContactModel>(dbContact);
            }
        }

        [HttpDelete("contacts/{id}")]
        public async Task<ActionResult> DeleteContact(long id)
        {
            using (await _lock.LockAsync())
            {
                // Loads every contact and scans for the id in memory; the break after a successful
                // save ends the scan.
                var dbContacts = await _context.Contacts.ToListAsync();

                for (int i = 0; i < dbContacts.Count; i++)
                {
                    if (dbContacts[i].Id == id)
                    {
                        _context.Contacts.Remove(dbContacts[i++]);

                        try
                        {
                            await _context.SaveChangesAsync();
                            break;
                        }
                        catch (Microsoft.Data.Sqlite.SqliteException exc)
                        {
                            Logger.Log(Logger.MIdCtrls, Logger.Level.Info, $"Sqlite exception {exc.Message}");
                            return StatusCode(500, new { message = "Error deleting contact" });
                        }
                        catch (DbUpdateConcurrencyException)
                        {
                            return StatusCode(500, new { message = "Error deleting contact" });
                        }
                    }
                }
            }

            // Runs after the lock is released, whether or not a contact with this id existed, so
            // an unknown id still returns the success message.
            await UpdateRunningTimestamp();

            return Ok(new { message = "Contact deleted successfully" });
        }
    }
}
