/*
 * Runs as a hosted background service that waits briefly at start, initializes a ReportTask built
 * around this instance, then calls its Work method every two seconds until the host stops it. The
 * same instance hands out a DataContext, LanguagesContext and AtgService, each resolved from a new
 * DI scope, plus the shared mapper and configuration repository. SendNotification turns report
 * bodies into Spoolers rows for printing or per-contact email, saves them in one batch and then
 * calls NewReport on the task. SmtpTest sends one test email through the task without storing it.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Reports;
using Valdelio.Repositories;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Quartz;

namespace Valdelio.Services;

public class ReportService : BackgroundService
{
    protected readonly IServiceScopeFactory _scopeFactory;
    private readonly IMapper _mapper;
    private ReportTask _report;
    private readonly IConfigurationRepository _configRepository;

    public string TemplateLocation { get; set; }
    public string PortUsb { get; set; }
    public string PortSerial1 { get; set; }
    public string PortSerial2 { get; set; }

    public ReportService(
        IServiceScopeFactory scopeFactory,
        IConfiguration config,
        IMapper mapper,
        IConfigurationRepository configRepository
    )
    {
        _scopeFactory = scopeFactory;
        _mapper = mapper;
        _configRepository = configRepository;

        // Created after the other fields are assigned, so the task, which receives this instance,
        // finds them set if its constructor reads them.
        _report = new ReportTask(this);

        // Read once from the TemplateStrings configuration section at construction; later changes
        // reach the service only through the public setters.
        TemplateLocation = new String(config["TemplateStrings:Location"]);
        PortUsb = new String(config["TemplateStrings:PortUsb"]);
        PortSerial1 = new String(config["TemplateStrings:PortSerial1"]);
        PortSerial2 = new String(config["TemplateStrings:PortSerial2"]);
    }

    /// <summary>
    /// Every call creates a new scope and returns that scope's DataContext, so two calls give two
    /// separate contexts that do not share tracked changes.
    /// </summary>
    public DataContext DbContext()
    {
        IServiceScope scope = _scopeFactory.CreateScope();
        return scope.ServiceProvider.GetRequiredService<DataContext>();
    }

    public LanguagesContext LangContext()
    {
        IServiceScope scope = _scopeFactory.CreateScope();
        return scope.ServiceProvider.GetRequiredService<LanguagesContext>();
    }

    public AtgService Atg()
    {
        IServiceScope scope = _scopeFactory.CreateScope();
        return scope.ServiceProvider.GetRequiredService<AtgService>();
    }

    public IMapper Mapper()
    {
        return _mapper;
    }

    public IConfigurationRepository ConfigRepository()
    {
        return _configRepository;
    }

    public void NewReport()
    {
        _report.NewReport();
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Initialize runs only after this three second wait, and cancellation during the wait ends
        // the method before Initialize is reached.
        await Task.Delay(3 * 1000, stoppingToken);      // čakamo da se pripravi DB
        _report.Initialize();
        Logger.Log(Logger.Target.Report, Logger.Level.Info, "ReportService started");

        // Work runs synchronously before each two second sleep, so passes start at least two
        // seconds plus Work's running time apart.
        while (!stoppingToken.IsCancellationRequested)
        {
            _report.Work(stoppingToken);
            await Task.Delay(2 * 1000, stoppingToken); // cakamo 2 sekundi
        }
        _report.Deinitialize();
        Logger.Log(Logger.Target.Report, Logger.Level.Info, "ReportService finished");
    }

    #region "Sending reports"

        /// <summary>
        /// Each method in filters.NotificationMethod gets a body from Report.Create, and an empty
        /// body skips that method. With onDemand rows are queued directly, otherwise each row needs
        /// the Print or Email flag of a requested notification type. Contacts passed in are used as
        /// given, and null means they are loaded from the links of the requested types.
        /// </summary>
        public async Task SendNotification(NotificationFilters filters, bool onDemand = false, List<ContactModel>? contacts = null)
        {
            DataContext context = this.DbContext();
            List<Spoolers> spoolersList = new List<Spoolers>();
            // Converting to UTC keeps the same instant, so Valid is the current Unix time in
            // seconds, shared by every row from this call.
            DateTimeOffset currentTime = new DateTimeOffset(DateTime.Now);
            currentTime = currentTime.ToUniversalTime();
            long currentTS = currentTime.ToUnixTimeSeconds();
            // Report works on this call's DataContext, while its language context and AtgService
            // come from their own fresh scopes.
            Report report = new Report(context,
                this.LangContext(), 
                this.ConfigRepository(),
                this.Mapper(), this.Atg(), this);

            foreach (int type in filters.NotificationMethod)
            {
                string body = await report.Create(filters, type);
                if (body.Length > 0)
                {
                    if (type == (int)NotificationTypes.Method.Print)
                    {
                        if (onDemand)           // posiljamo direktno 
                        {
                            Spoolers item = new Spoolers {Method = type, Body = body, Valid = currentTS};
                            spoolersList.Add(item);
                        }
                        else                // za izbrane kanale
                        {
                            bool active = false;
                            // One row is added per type whose Print flag is true, so two active
                            // types queue the same body twice. A type without a Notifications row
                            // reads as false.
                            foreach (int notificationType in filters.NotificationType)
                            {
                                active = await context.Notifications.Where(n => n.Key == Report.DbNotificationTypeKey(notificationType)).Select(n => n.Print).FirstOrDefaultAsync();
                                if (active)
                                {
                                    Spoolers item = new Spoolers {Method = type, Body = body, Valid = currentTS};
                                    spoolersList.Add(item);
                                }   
                            }
                        }
                    }
                    if (type == (int)NotificationTypes.Method.Email)
                    {
                        List<long> notificationIds = new List<long>();
                        long notificationTS = 0;

                        // Types 11 and 12 are looked up under the key for 14 when collecting
                        // notification ids, and other types keep their value. For types [11, 5]
                        // the ids for keys 14 and 5 are gathered.
                        Dictionary<int, int> typeCorrection = new Dictionary<int, int>
                        {
                            {11, 14},
                            {12, 14},
                        };

                        foreach (int notificationType in filters.NotificationType)
                        {
                            int correctedType = typeCorrection.ContainsKey(notificationType) ? typeCorrection[notificationType] : notificationType;
                            // Holds a Notifications Id despite its name. FirstOrDefaultAsync gives
                            // 0 when no row matches, and such a type adds no id.
                            notificationTS = await context.Notifications.Where(n => n.Key == Report.DbNotificationTypeKey(correctedType)).Select(n => n.Id).FirstOrDefaultAsync();
                            if (notificationTS != 0)
                            {
                                notificationIds.Add(notificationTS);
                            }
                        }
                        

                        if (contacts == null)
                        {
                            // Distinct keeps a contact linked to several collected ids from being
                            // loaded more than once.
                            var contactIds = (await context.NotificationsContacts.Where(r => notificationIds.Contains(r.NotificationsId)).Select(r=>r.ContactsId).ToListAsync()).Distinct();
                            var res = await context.Contacts.Where(c => contactIds.Contains(c.Id)).ToListAsync();
                            contacts = _mapper.Map<List<ContactModel>>(res);
                        }

                        string subject = report.Subject(filters);

                        foreach (ContactModel contact in contacts)
                        {
                            if (onDemand)           // posiljamo direktno
                            {
                                Spoolers item = new Spoolers {Method = type, Body = body, Valid = currentTS};
                                item.Subject = subject;
                                item.Email = contact.Email;
                                spoolersList.Add(item);
                            }
                            else                        // za izbrane kanale
                            {
                                bool active = false;
                                // Uses the uncorrected types, unlike the id lookup above. Each
                                // type with its Email flag set adds one row per contact.
                                foreach (int notificationType in filters.NotificationType)
                                {
                                    active = await context.Notifications.Where(n => n.Key == Report.DbNotificationTypeKey(notificationType)).Select(n => n.Email).FirstOrDefaultAsync();
                                    if (active)         // ako na hendlu email, onda posiljam EMAIL
                                    {
                                        Spoolers item = new Spoolers {Method = type, Body = body, Valid = currentTS};
                                        item.Subject = subject;
                                        item.Email = contact.Email;
                                        spoolersList.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // All rows are saved in one SaveChangesAsync call. A concurrency exception is ignored
            // and a Sqlite exception is logged. Any other exception reaches the caller and skips
            // NewReport.
            if (spoolersList.Count > 0)
            {
                context.AddRange(spoolersList);
                Logger.Log(Logger.Target.Report, Logger.Level.Info, $"save spooler for {spoolersList.Count} recipients");
                try
                {
                    await context.SaveChangesAsync();
                }catch (DbUpdateConcurrencyException) {}
                catch (SqliteException ex)
                {
                    Logger.Log(Logger.Target.Report, Logger.Level.Info, $"Sqlite exception {ex.Message}" );
                }
            }
            
            // Runs even when no rows were added or saving hit one of the caught exceptions.
            this.NewReport();
        } // end of SendNotification


        /// <summary>
        /// Addresses the test email to the configured sender and hands it to the task with settings
        /// that hold only the SMTP part. Valid is 0 and the item never enters the database. Returns
        /// the task's result.
        /// </summary>
        public bool SmtpTest(SmtpSettingsModel smtpSettings)
        {
            Spoolers item = new Spoolers {Method = (int)NotificationTypes.Method.Email, Valid=0};
            item.Subject = "LX4 SMTP CONFIG TEST EMAIL";
            item.Body = "This email is for test purpose";
            item.Email = smtpSettings.EmailSender;

            SettingsModel settings = new SettingsModel();
            settings.Smtp = smtpSettings;

            bool res = _report.SendEmail(item, settings);
            return res;
        }
    #endregion
} // end of class
