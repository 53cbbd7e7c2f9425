/*
 * Runs report notifications on timetables stored in the database, using Quartz.
 * SimpleSchedulerService, a hosted background service, waits and then starts
 * QuartzSchedulerService. That class reads the scheduled-action rows, turns each into an
 * EventConfig and a Quartz trigger, and registers one ScheduledJob per event whose job data
 * carries the config, a ReportService and the scope factory. Later calls to
 * updateEventConfiguration reload the rows and diff them against what is registered, deleting,
 * adding or rescheduling jobs. When a trigger fires, ScheduledJob builds a notification filter,
 * sends it and writes the execution time back to the row, all under the static DbAccessSempahore
 * that also guards other database work.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Quartz;
using Quartz.Impl;

namespace Valdelio.Services
{
        /// <summary>
        /// Quartz will not run two executions of the same job key at once, but jobs for different
        /// events can still overlap, which is why Execute takes the shared semaphore before
        /// touching the static state and the database.
        /// </summary>
        [DisallowConcurrentExecution]
        public class ScheduledJob: IJob
        {
            /// <summary>
            /// Maps an event id to the time it was last checked. It is static, so every
            /// ScheduledJob instance shares it, and it is emptied on each change of day.
            /// </summary>
            private static Dictionary<long, DateTime> FiredTriggersTab = new Dictionary<long, DateTime>();
            /// <summary>
            /// Time of the most recent call to isAlreadyFiredThatDay, used only to detect that a
            /// new day has begun.
            /// </summary>
            private static DateTime LastCheckingDay = DateTime.Now;

            /// <summary>
            /// Returns true when the event has already been handled today. As a side effect it
            /// always records the current time for the event, so a second call on the same day
            /// returns true.
            /// </summary>
            private static bool isAlreadyFiredThatDay(long eventId, DateTime lastExecutedOn)
            {
                bool isFired = false;
                // Day rollover covers both a full day passing and a date change with less than a
                // day between calls, for example a check at 23:50 followed by one at 00:05. After
                // clearing, isFired stays false, so the first check of a new day fires without
                // looking at lastExecutedOn.
                if ((DateTime.Now - LastCheckingDay).TotalDays >= 1 || DateTime.Now.Day != LastCheckingDay.Day)
                {
                    FiredTriggersTab.Clear();
                }
                else
                {
                    if(FiredTriggersTab.Keys.Contains(eventId))
                    {
                        // Only the day-of-month of the recorded time is compared with today's.
                        isFired = FiredTriggersTab[eventId].Day == DateTime.Now.Day;
                    }
                    if(!isFired)
                    {
                        // Falls back to the execution time carried in the event config, which was
                        // read from the row's ExecutedOn when the configuration was loaded.
                        isFired = DateTime.Now.Date == lastExecutedOn.Date;
                    }
                }
                // Recorded for a skipped check as well, and on the first check after a rollover.
                FiredTriggersTab[eventId] = DateTime.Now;
                LastCheckingDay = DateTime.Now;
                return isFired;
            }

            /// <summary>
            /// Maps the action type to the list of report type numbers used in the notification
            /// filter. Compliance and leak-test actions reinterpret ReportType as their own enum
            /// and delegate to a helper. An unknown action is logged and yields a list holding 0.
            /// </summary>
            private List<int> GetReportTypes(in EventConfig eventConfig)
            {
                switch(eventConfig.ActionType)
                {
                    case SimpleSchedulerConstants.eActionType.EINVENTORY_REPORT: return new List<int>{ 5 }; //tank inventory
                    case SimpleSchedulerConstants.eActionType.ESENSOR_STATUS_REPORT: return new List<int> { 13 }; //sensor status
                    case SimpleSchedulerConstants.eActionType.ECOMPLIANCE_REPORT:
                       // ReportType is cast without a range check, so an unexpected value reaches
                       // the helper's logged fallback.
                       return GetComplianceReportTypes((SimpleSchedulerConstants.eComplianceReportType)eventConfig.ReportType);
                    case SimpleSchedulerConstants.eActionType.ELEAK_TEST_STATUS_REPORT:
                       return GetLeakTestReportTypes((SimpleSchedulerConstants.eLeakTestReportType)eventConfig.ReportType);
                }
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"ERROR:SimpleScheduler: Received invalid action type with value: {eventConfig.ActionType}.");
                return new List<int> { 0 };
            }
            /// <summary>
            /// A site compliance request expands to all three single compliance numbers, so one
            /// firing asks for three report kinds.
            /// </summary>
            private List<int> GetComplianceReportTypes(in SimpleSchedulerConstants.eComplianceReportType type)
            {
                switch(type)
                {
                    case SimpleSchedulerConstants.eComplianceReportType.ETANK_COMPLIANCE: return new List<int> { 14 };
                    case SimpleSchedulerConstants.eComplianceReportType.ESENSOR_COMPLIANCE: return new List<int> { 12 };
                    case SimpleSchedulerConstants.eComplianceReportType.ELINE_COMPLIANCE: return new List<int> { 11 };
                    case SimpleSchedulerConstants.eComplianceReportType.ESITE_COMPLIANCE: return new List<int> { 14, 12, 11 };
                }
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"ERROR:SimpleScheduler: Received invalid report type with value: {type}.");
                return new List<int> { 0 };
            }

            /// <summary>
            /// The static and CSLD tank tests map to the same number. A site request combines the
            /// tank and line numbers.
            /// </summary>
            private List<int> GetLeakTestReportTypes(in SimpleSchedulerConstants.eLeakTestReportType type)
            {
                switch(type)
                {
                    case SimpleSchedulerConstants.eLeakTestReportType.ESTATIC_TANK_LEAK_TEST: return new List<int> { 4 };
                    case SimpleSchedulerConstants.eLeakTestReportType.ECSLD_TANK_LEAK_TEST: return new List<int> { 4 };
                    case SimpleSchedulerConstants.eLeakTestReportType.ELINE_LEAK_TEST: return new List<int> { 10 };
                    case SimpleSchedulerConstants.eLeakTestReportType.E_SITE_LEAK_TEST: return new List<int> { 4, 10 };
                }
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"ERROR:SimpleScheduler: Received invalid report type with value: {type}.");
                return new List<int> { 0 };
            }

            /// <summary>
            /// Returns one entry per enabled flag, so the list holds both methods, one method, or
            /// is empty when neither Email nor Print is set.
            /// </summary>
            private List<int> GetNotificationMethods(in EventConfig eventConfig)
            {
                var numbers = new List<int>();
                if (eventConfig.Email)
                {
                    numbers.Add((int)SimpleSchedulerConstants.eNotificationMethod.EPC_EMAIL);
                }
                if (eventConfig.Print)
                {
                    numbers.Add((int)SimpleSchedulerConstants.eNotificationMethod.E_PRINT);
                }
                return numbers;
            }

            /// <summary>
            /// Finds the row by primary key, stamps ExecutedOn with the current Unix time in
            /// seconds (UTC), and saves it. A concurrency exception is dropped without logging, a
            /// SQLite error is logged, and any other exception propagates to the catch in Execute.
            /// </summary>
            private async Task SaveExecutionTime(long eventId, SimpleSchedulerConstants.eOccurrenceType type, DataContext dbContext)
            {
                var record = await dbContext.ScheduledActions.FindAsync(eventId);
                if (record != null)
                {
                    record.ExecutedOn = DateTimeOffset.Now.ToUniversalTime().ToUnixTimeSeconds();
                    try
                    {
                        await dbContext.SaveChangesAsync();
                    }
                    catch (DbUpdateConcurrencyException){}
                    catch (Microsoft.Data.Sqlite.SqliteException e)
                    {
                        Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: Scheduler execution, Sqlite exception " + e.Message);
                    }
                }
                else
                {
                    Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"ERROR:SimpleScheduler:SaveExecutionTime: Executed event ID: {eventId}, not found in database!.");
                    await Task.CompletedTask;
                }
            }

            /// <summary>
            /// For every-x-days events, moves the firing trigger's start to the next whole multiple
            /// of Repetition days after StartDateTime that lies past now. Example: start at 08:00
            /// on day 0, Repetition 3, now 5 days 2 hours later gives Days 5, so 5/3*3+3 = 6 and
            /// the new start is 08:00 on day 6.
            /// </summary>
            private async Task validateEventTrigger(EventConfig config, IJobExecutionContext context)
            {
                if(config.OccurrenceType == SimpleSchedulerConstants.eOccurrenceType.EEVERY_X_DAYS)
                {
                    DateTime start = config.StartDateTime;
                    long daysDiffernce = (DateTime.Now - start).Days;
                    start = start.AddDays(daysDiffernce / config.Repetition * config.Repetition + config.Repetition);
                    if(start > config.StartDateTime)
                    {
                        ITrigger trigger = context.Trigger;
                        // The builder copies the current trigger, so the replacement keeps its key
                        // and schedule and only the start time changes.
                        ITrigger newTrigger = trigger.GetTriggerBuilder().StartAt(start).Build();
                        await context.Scheduler.RescheduleJob(context.Trigger.Key, newTrigger);
                    }
                }
            }

            /// <summary>
            /// Runs on each trigger firing. It reads the three job data entries that ScheduleJob
            /// stored, and fails with a cast or null error if any is missing.
            /// </summary>
            public async Task Execute(IJobExecutionContext context)
            {
                var _scopeFactory = (IServiceScopeFactory)context.MergedJobDataMap.Get("ScopeFactory");
                var reportService = (ReportService)context.MergedJobDataMap.Get("ReportService");
                var eventConfig = (EventConfig)context.MergedJobDataMap.Get("EventConfig");
                var scope = _scopeFactory.CreateScope();
                var dbContext = scope.ServiceProvider.GetRequiredService<DataContext>();
                // The filter is built before waiting on the semaphore, so only in-memory work runs
                // outside the lock.
                var filter = new NotificationFilters
                {
                    NotificationType = GetReportTypes(in eventConfig),
                    NotificationMethod = GetNotificationMethods(in eventConfig),
                    All = eventConfig.ForAllDevices,
                    NumberList = eventConfig.DevicesList,
                    EventId = 0
                };
                // Serialises all job executions with each other and with other holders of the
                // semaphore. The finally block releases it even when sending throws.
                await QuartzSchedulerService.DbAccessSempahore.WaitAsync();
                try
                {
                    // The order matters: the notification is sent first, then the execution time
                    // is saved, then the trigger is moved. If sending throws, the time is not
                    // saved and the trigger keeps its old start, and the error is only logged.
                    if (!isAlreadyFiredThatDay(eventConfig.Id, eventConfig.ExecutedDateTime))
                    {
                        await reportService.SendNotification(filter, true, eventConfig.Contacts);
                        await SaveExecutionTime(eventConfig.Id, eventConfig.OccurrenceType, dbContext);
                        Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"SimpleScheduler: Scheduled job with ID: {eventConfig.Id} executed at: {DateTime.Now}.");
                        await validateEventTrigger(eventConfig, context);
                    }
                }
                catch (Exception error)
                {
                    Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"ERROR:SimpleScheduler: Sending notification failed for job with ID: {eventConfig.Id}, reason: {error.Message}.");
                }
                finally
                {
                    QuartzSchedulerService.DbAccessSempahore.Release();
                }
            }
        }
    /// <summary>
    /// Owns the Quartz scheduler and three dictionaries keyed by event id. They track which events
    /// are scheduled, their triggers, and the result of the latest reload.
    /// </summary>
    public class QuartzSchedulerService
    {
        /// <summary>
        /// Stays null until StartAsync, and loadScheduledEventConfig does nothing while it is null.
        /// </summary>
        private IScheduler? _scheduler;
        private readonly ISchedulerFactory _schedulerFactory = new StdSchedulerFactory();
        protected readonly IServiceScopeFactory _scopeFactory;
        private readonly IMapper _mapper;
        /// <summary>
        /// Configurations that currently have jobs; the same EventConfig objects are placed in
        /// their jobs' data maps.
        /// </summary>
        private Dictionary<long, EventConfig>? _registeredEventsConfig;
        /// <summary>
        /// Current trigger per event, kept so a reload can reschedule by the trigger's key.
        /// </summary>
        private Dictionary<long, ITrigger>? _registeredEventsTriggers;
        /// <summary>
        /// Holds the rows from the latest reload when it was not the first load; it is null after a
        /// first load.
        /// </summary>
        private Dictionary<long, EventConfig>? _updatedEventsConfig;
        //This semaphore is also used in in SimpleSchedulerEndpoint and will stop any operations on scheduler DB during the events execution
        public static readonly SemaphoreSlim DbAccessSempahore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Each call creates a new scope and resolves the context from it; the scope is not kept.
        /// </summary>
        private DataContext GetDataContext()
        {
            var scope = _scopeFactory.CreateScope();
            return scope.ServiceProvider.GetRequiredService<DataContext>();
        }

        /// <summary>
        /// The resolved ReportService goes into a job's data map and is used by every firing of
        /// that job.
        /// </summary>
        private ReportService GetReportService()
        {
            var scope = _scopeFactory.CreateScope();
            return scope.ServiceProvider.GetRequiredService<ReportService>();
        }

        /// <summary>
        /// Combines the calendar date of StartTimestamp, read in UTC, with TimeOfDay in minutes,
        /// and marks the result as local time. Example: TimeOfDay 570 gives 570/60 = 9 and 570%60 =
        /// 30, so 09:30 on that date.
        /// </summary>
        private DateTime getCorrectEventStartDateTime(ScheduledActionModel record)
        {
            //No matter which mode was used to update the configuration we always get "date and time" parameters
            DateTime startTimeStamp = DateTimeOffset.FromUnixTimeSeconds(record.StartTimestamp).UtcDateTime;
            int hour = (int)record.TimeOfDay / 60, minute = (int)record.TimeOfDay % 60;
            startTimeStamp = new DateTime(startTimeStamp.Year, startTimeStamp.Month, startTimeStamp.Day, hour, minute, 0, DateTimeKind.Local);
            return startTimeStamp;
        }
        /// <summary>
        /// Reads every scheduled action with its contacts, ordered by id and untracked, maps the
        /// rows to models and builds one EventConfig per row. Dictionary.Add throws if two rows
        /// share an Id.
        /// </summary>
        private async Task getEventConfigurationFromDb()
        {
            var query = from dbRecord in GetDataContext().ScheduledActions.Include( n => n.Contacts ).ThenInclude( nc => nc.Contact ) orderby dbRecord.Id select dbRecord;
            var records = await query.AsNoTracking().ToListAsync();
            var list = _mapper.Map<List<ScheduledActionModel>>(records);
            var dbEvents = new Dictionary<long, EventConfig>();
            foreach (var item in list)
            {
                var config = new EventConfig{
                        Id = item.Id,
                        OccurrenceType = (SimpleSchedulerConstants.eOccurrenceType)item.Occurrence,
                        Repetition = item.Repetition,
                        StartDateTime = getCorrectEventStartDateTime(item),
                        ActionType = (SimpleSchedulerConstants.eActionType)item.ActionType,
                        DeviceType = item.DeviceType,
                        ReportType = item.ReportType,
                        MisfireInstruction = (SimpleSchedulerConstants.eMisfireInstructionType)item.MisfireInstruction,
                        Email = item.Email,
                        Print = item.Print,
                        ForAllDevices = item.DeviceAll,
                        DevicesList = item.DeviceNumbers,
                        Contacts = item.Contacts,
                        ExecutedDateTime = DateTimeOffset.FromUnixTimeSeconds(item.ExecutedOn).LocalDateTime
                    };
                    dbEvents.Add(config.Id, config);
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"SimpleScheduler: Event configuration loaded:\n{config}.");
            }
            Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"SimpleScheduler: Loaded event count: {dbEvents.Count}.");
            // Decides between a fresh schedule and a diff. An empty registered set, for example
            // after every event was deleted, makes the next load count as a first load again.
            if(_registeredEventsConfig == null || _registeredEventsConfig.Count == 0)
            {
                _registeredEventsConfig = dbEvents;
                _updatedEventsConfig = null;
            }
            else
            {
                _updatedEventsConfig = dbEvents;
            }
        }
        public QuartzSchedulerService(IServiceScopeFactory scopeFactory, IMapper mapper)
        {
            _scopeFactory = scopeFactory;
            _mapper = mapper; //Provided from outer scope!
        }

        /// <summary>
        /// The scheduler must be created before the load, because loadScheduledEventConfig returns
        /// early while _scheduler is null.
        /// </summary>
        public async Task StartAsync()
        {
            _scheduler = await _schedulerFactory.GetScheduler();
            await _scheduler.Start();
            await loadScheduledEventConfig();
        }
        public async Task StopAsync()
        {
            // Shutdown runs only on a live scheduler, so a repeated call or a call before
            // StartAsync just logs.
            if (_scheduler != null && !_scheduler.IsShutdown)
            {
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: Stopping scheduler process...");
                await _scheduler.Shutdown();
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: Process stoped.");
            }
            else
            {
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: There is no scheduler to stop!");
            }
        }

        /// <summary>
        /// Only one-time events can be dropped: either those past their start with the ignore
        /// misfire policy, or those whose ExecutedDateTime differs from the not-executed marker.
        /// </summary>
        private bool shouldEventBeRemoved(EventConfig eventConfig)
        {
            return eventConfig.OccurrenceType == SimpleSchedulerConstants.eOccurrenceType.EONCE &&
                    ((eventConfig.MisfireInstruction == SimpleSchedulerConstants.eMisfireInstructionType.EIGNORE && eventConfig.StartDateTime <= DateTime.Now) ||
                    eventConfig.ExecutedDateTime != SimpleSchedulerConstants.EventNotExecutedValue);
        }

        //Used to configure and schedule the job with initial trigger
        private async Task ScheduleJob(EventConfig eventConfig, List<long> eventsToRemove)
        {
            //We don't need one time calendar events that are missed already
            if (shouldEventBeRemoved(eventConfig))
            {
                // The id is collected instead of removed because both callers are enumerating a
                // dictionary. They remove the collected ids after their loop, since changing a
                // dictionary during foreach throws.
                eventsToRemove.Add(eventConfig.Id);
                return;
            }
            // Created lazily on the first scheduled event.
            if (_registeredEventsTriggers == null)
            {
                _registeredEventsTriggers = new Dictionary<long, ITrigger>();
            }
            //triggers are objects that define the conditions under which jobs should be executed.
            var trigger = getTrigger(eventConfig);
            //Save the trigger for quick access later
            if (_registeredEventsTriggers.ContainsKey(eventConfig.Id))
            {
                _registeredEventsTriggers[eventConfig.Id] = trigger;
            }
            else
            {
                _registeredEventsTriggers.Add(eventConfig.Id, trigger);
            }
            //details about an instance of the job that will fire the trigger and associate itself with the events configuration
            //so the scheduled jobs can access it, any other parameters the job will need such as our sender object
            JobDataMap jobDataMap = new JobDataMap();
            jobDataMap.Add("ReportService", GetReportService());
            jobDataMap.Add("EventConfig", eventConfig);
            jobDataMap.Add("ScopeFactory", _scopeFactory);
            // Job and trigger both use the event id as their name in the default group. That is
            // how uploadedEventsStart can delete a job by building a JobKey from the id.
            var job = JobBuilder.Create<ScheduledJob>()
                                .WithIdentity(eventConfig.Id.ToString())
                                .SetJobData(jobDataMap)
                                .Build();
            // Callers run only after loadScheduledEventConfig has confirmed _scheduler is set.
            await _scheduler!.ScheduleJob(job, trigger);
        }
        //Used to reconfigure trigger with updated event confguration
        private async Task RescheduleJob(EventConfig eventConfig, ITrigger oldTrigger)
        {
            // Builds a trigger from the updated config and swaps it in under the old trigger's
            // key. The job and its data map are left in place.
            var trigger = getTrigger(eventConfig);
            await _scheduler!.RescheduleJob(oldTrigger.Key, trigger);
            _registeredEventsTriggers![eventConfig.Id] = trigger;
        }

        /// <summary>
        /// For every-x-days events that already ran after their configured start, moves the start
        /// past the last execution by whole multiples of Repetition. Example: start at 08:00 on day
        /// 0, executed at 20:00 on day 7, Repetition 3 gives 7/3*3+3 = 9, so 08:00 on day 9.
        /// Otherwise the start is unchanged.
        /// </summary>
        private DateTime getValidTimeForEveryXDayTrigger(DateTime initTriggerStartTime, EventConfig config)
        {
            DateTime newTriggerStartTime = initTriggerStartTime;
            if(config.ExecutedDateTime > newTriggerStartTime)
            {
                //Find and correct trigger start for EEVERY_X_DAYS occurence.
                int diffInDays = (config.ExecutedDateTime - newTriggerStartTime).Days;
                newTriggerStartTime = newTriggerStartTime.AddDays(diffInDays / config.Repetition * config.Repetition + config.Repetition);
            }
            return newTriggerStartTime;
        }
        private ITrigger getTrigger(EventConfig config)
        {
            // Each trigger is named by the event id and starts at the event's start time, so cron
            // schedules do not fire before it.
            string id = config.Id.ToString();
            DateTime startTimeStamp = config.StartDateTime;
            switch(config.OccurrenceType)
            {
                case SimpleSchedulerConstants.eOccurrenceType.EONCE:
                // A repeat count of 0 makes the simple trigger fire exactly once, at the start
                // time.
                return TriggerBuilder.Create()
                                .WithIdentity(id)
                                .StartAt(startTimeStamp)
                                .WithSimpleSchedule(x => { x.WithRepeatCount(0);SetMisfireHandling(x, config.MisfireInstruction); })
                                .Build();
                case SimpleSchedulerConstants.eOccurrenceType.ESPECIFIC_WEEK_DAYS:
                //We cannot start a specific day cron job from processing current day so to omit the problem, current day is removed when the repetition byte is calculated in configuration json parsing
                return TriggerBuilder.Create()
                                .WithIdentity(id)
                                .StartAt(startTimeStamp)
                                .WithCronSchedule(getCroneDayOccurenceConfig(startTimeStamp.Hour, startTimeStamp.Minute, config.Repetition),
                                                                                                            x => SetMisfireHandling(x, config.MisfireInstruction))
                                .Build();

                // The Quartz cron fields are seconds, minutes, hours, day of month, month, day of
                // week, and optionally year. A Repetition of 32 becomes L, the last day of the
                // month. Example: Repetition 15 at 08:30 gives "0 30 8 15 * ?".
                case SimpleSchedulerConstants.eOccurrenceType.ESPECIFIC_MONTH_DAY:
                bool isLastDayOfMonth = config.Repetition == 32;
                return TriggerBuilder.Create()
                                .WithIdentity(id)
                                .StartAt(startTimeStamp)
                                .WithCronSchedule($"0 {config.StartDateTime.Minute} {config.StartDateTime.Hour} {(isLastDayOfMonth ? "L" : config.Repetition.ToString())} * ?",
                                                                                        x => SetMisfireHandling(x, config.MisfireInstruction))
                                .Build();
                case SimpleSchedulerConstants.eOccurrenceType.EEVERY_X_DAYS:
                //We have to reschedule the initial trigger start nearest to the current execution date
                startTimeStamp = getValidTimeForEveryXDayTrigger(startTimeStamp, config);
                // Repetition 1 becomes a daily cron at a fixed wall-clock time. Other values use a
                // simple trigger with an interval of Repetition whole days, so Repetition 2 fires
                // every 48 hours from the corrected start.
                if(config.Repetition == 1)
                {
                    //As long as the repetition is 1 we can use cron
                    return TriggerBuilder.Create()
                                .WithIdentity(id)
                                .StartAt(startTimeStamp)
                                .WithCronSchedule($"0 {startTimeStamp.Minute} {startTimeStamp.Hour} * * ?",
                                                                                        x => SetMisfireHandling(x, config.MisfireInstruction))
                                .Build();
                }
                return TriggerBuilder.Create()
                                .WithIdentity(id)
                                .StartAt(startTimeStamp)
                                .WithSimpleSchedule(x => {x.WithInterval(TimeSpan.FromDays(config.Repetition)).RepeatForever();
                                                         SetMisfireHandling(x, config.MisfireInstruction);
                                })
                                .Build();

                // Day and month are decoded from Repetition, and a zero part is replaced by 1.
                // Example: 1225 gives day 25 and month 12, so "0 m h 25 12 ? *". A value of 5
                // gives day 5 of month 1, and 0 gives day 1 of month 1.
                case SimpleSchedulerConstants.eOccurrenceType.EEVERY_YEAR:
                //In this case the repetition value is composed of 4 digit repetition for day number of the month and for the month number.
                return TriggerBuilder.Create()
                                .WithIdentity(id)
                                .StartAt(startTimeStamp)
                                .WithCronSchedule($"0 {startTimeStamp.Minute} {startTimeStamp.Hour} {(config.Repetition % 100 > 0 ? config.Repetition % 100 : 1)} {(config.Repetition/100 > 0 ? (int)config.Repetition/100 : 1)} ? *",
                                                                                        x => SetMisfireHandling(x, config.MisfireInstruction))
                                .Build();

                // An unknown occurrence type gets a trigger with no schedule that fires once, at a
                // start far in the future, after the value is logged.
                default:
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"SimpleScheduler: Received invalid OccurrenceType value: {config.OccurrenceType} with event ID: {config.Id}.");
                return TriggerBuilder.Create()
                                .WithIdentity(id)
                                .StartAt(new DateTime(2100, 1, 1))
                                .Build();
            }
        }

        /// <summary>
        /// Overload for simple-schedule builders; C# chooses between the two by the builder type
        /// the lambda receives.
        /// </summary>
        private void SetMisfireHandling(SimpleScheduleBuilder simpleBuilder, SimpleSchedulerConstants.eMisfireInstructionType type)
        {
            switch(type)
            {
                //*** This is the configuration for a job that has trigger with SimpleScheduler ***
                //MisfireInstruction.SimpleTrigger
                //https://www.quartz-scheduler.net/documentation/quartz-3.x/tutorial/misfire-instructions.html?q=sc

                //This option ignore the misfired repetition that tend to flood MML with vast amounts of repetitions of last request
                //It set trigger as next for existing Repetion count, not changing the wanted hour trigger scheduling
                case SimpleSchedulerConstants.eMisfireInstructionType.EIGNORE:
                // After a misfire, the trigger waits for its next scheduled time and keeps its
                // remaining repeat count, so missed runs are skipped.
                simpleBuilder.WithMisfireHandlingInstructionNextWithExistingCount();
                break;
                //This option fires the trigger now what makes missed repetitions to be triggered once after system start or device fail
                case SimpleSchedulerConstants.eMisfireInstructionType.EEXECUTE_ONCE:
                // A misfired trigger fires at once when the scheduler notices it.
                simpleBuilder.WithMisfireHandlingInstructionFireNow();
                break;
                //This option fires the trigger as many as there was misfires when device was turned off.
                //If there is multiple devices with this option set all of them will have executed tasks one by one without any power delays maxing out the CPU and modem
                case SimpleSchedulerConstants.eMisfireInstructionType.EEXECUTE_AS_MANY_AS_SKIPPED:
                // Fires at once and keeps the remaining repeat count, so the missed runs are not
                // all replayed in a burst.
                simpleBuilder.WithMisfireHandlingInstructionNowWithRemainingCount();
                break;
                // An unknown value leaves the builder at Quartz's default smart misfire policy.
                default:
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"ERROR:SimpleScheduler:S Received invalid misfiretype value: {type}.");
                break;
            }
        }

        /// <summary>
        /// Cron counterpart of the overload above, mapping the same three policies to cron misfire
        /// instructions.
        /// </summary>
        private void SetMisfireHandling(CronScheduleBuilder simpleBuilder, SimpleSchedulerConstants.eMisfireInstructionType type)
        {
            switch(type)
            {
                //*** This is the configuration for a job that has trigger with CronTrigger ***
                //MisfireInstruction.CronTrigger
                //https://www.quartz-scheduler.net/documentation/quartz-3.x/tutorial/misfire-instructions.html?q=sc
                case SimpleSchedulerConstants.eMisfireInstructionType.EIGNORE:
                // Missed firings are skipped, and the trigger waits for the next cron time.
                simpleBuilder.WithMisfireHandlingInstructionDoNothing();
                break;

                case SimpleSchedulerConstants.eMisfireInstructionType.EEXECUTE_ONCE:
                // One catch-up firing happens at once, then the trigger follows the normal cron
                // times.
                simpleBuilder.WithMisfireHandlingInstructionFireAndProceed();
                break;

                case SimpleSchedulerConstants.eMisfireInstructionType.EEXECUTE_AS_MANY_AS_SKIPPED:
                // Every missed cron time is fired as soon as possible, one after another.
                simpleBuilder.WithMisfireHandlingInstructionIgnoreMisfires();
                break;

                default:
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"ERROR:SimpleScheduler: Received invalid misfiretype value: {type}.");
                break;
            }
        }

        /// <summary>
        /// Builds a weekly cron from the Repetition bitmask, checking each week-day enum value as a
        /// bit and adding its three-letter name. Enum.GetValues yields the values in numeric order.
        /// Example: a mask with the Monday and Friday bits at 08:30 gives "0 30 8 ? * MON,FRI *".
        /// </summary>
        private string getCroneDayOccurenceConfig(int hour, int minute, long repetition)
        {
            var map = new Dictionary<SimpleSchedulerConstants.eWeekDay, string>
            {
                { SimpleSchedulerConstants.eWeekDay.ESUNDAY, "SUN" },
                { SimpleSchedulerConstants.eWeekDay.EMONDAY, "MON"},
                { SimpleSchedulerConstants.eWeekDay.ETUESDAY, "TUE"},
                { SimpleSchedulerConstants.eWeekDay.EWEDNESDAY, "WED"},
                { SimpleSchedulerConstants.eWeekDay.ETHURSDAY, "THU"},
                { SimpleSchedulerConstants.eWeekDay.EFRIDAY, "FRI"},
                { SimpleSchedulerConstants.eWeekDay.ESATURDAY, "SAT"}
            };
            var confList = new List<string>();
            foreach(SimpleSchedulerConstants.eWeekDay day in Enum.GetValues(typeof(SimpleSchedulerConstants.eWeekDay)))
            {
                var contains = (repetition & (int)day) == (int)day;
                if(contains)
                {
                    confList.Add(map[day]);
                }
            }
            return $"0 {minute} {hour} ? * {string.Join(",",confList)} *";
        }

        /// <summary>
        /// This is called at startup and again whenever the configuration changes. Whether the load
        /// counts as the first one decides between a fresh schedule and a diff. A change made before
        /// the scheduler has started is picked up by the load at its start.
        /// </summary>
        public async Task loadScheduledEventConfig()
        {
            if (_scheduler == null)
            {
                return;
            }
            // The load fills either the registered or the updated dictionary, and startEvents
            // chooses its path from which one was set.
            await getEventConfigurationFromDb();
            await startEvents();
        }
        private async Task startEvents()
        {
            // A null update set means the last load counted as a first load.
            if(_updatedEventsConfig == null)
            {
                await initEventsStart();
            }
            else
            {
                await uploadedEventsStart();
            }
        }

        /// <summary>
        /// Schedules a job for every loaded event, then removes the one-time events that
        /// ScheduleJob declined to schedule.
        /// </summary>
        private async Task initEventsStart()
        {
            Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: Event init started...");
            var eventsToRemove = new List<long>();
            //When service starts for the first time we simply schedule jobs for all the intialy registered events
            foreach (var item in _registeredEventsConfig!)
            {
                await ScheduleJob(item.Value, eventsToRemove);
            }
            foreach(var eventId in eventsToRemove)
            {
                _registeredEventsConfig.Remove(eventId);
            }
        }

        private async Task uploadedEventsStart()
        {
            Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: Event upload started...");
            // Ids that are registered but absent from the reload belong to deleted rows.
            var eventsToRemove = _registeredEventsConfig!.Keys.Except(_updatedEventsConfig!.Keys).ToList();
            //First we remove the events that are no longer exist in the data base
            foreach(var eventId in eventsToRemove)
            {
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, $"SimpleScheduler: Removing scheduled job with ID: {eventId}.");
                // Deleting the job also removes its trigger from the scheduler, and the local maps
                // are cleared to match.
                await _scheduler!.DeleteJob(new JobKey(eventId.ToString()));
                _registeredEventsConfig.Remove(eventId);
                _registeredEventsTriggers!.Remove(eventId);
            }
            //Then we update triggers for jobs that are still in the data base
            var expiredEventsToRemove = new List<long>();
            foreach (var eventCfg in _updatedEventsConfig)
            {
                if (!_registeredEventsConfig.ContainsKey(eventCfg.Key))
                {
                    // New ids are scheduled and then registered even when ScheduleJob declined
                    // them; those are taken out again after the loop.
                    await ScheduleJob(eventCfg.Value, expiredEventsToRemove);
                    _registeredEventsConfig.Add(eventCfg.Key, eventCfg.Value);
                }
                else
                {
                    var oldValue = _registeredEventsConfig[eventCfg.Key];
                    var newValue = eventCfg.Value;
                    // The existing EventConfig object is updated in place instead of replaced. The
                    // new trigger is then built from the new values under the old trigger's key.
                    oldValue.CopyFrom(newValue);
                    await RescheduleJob(eventCfg.Value, _registeredEventsTriggers![eventCfg.Key]);
                }
            }
            foreach (var eventId in expiredEventsToRemove)
            {
                _registeredEventsConfig.Remove(eventId);
            }
        }
    }

    /// <summary>
    /// Hosted wrapper that delays startup, runs the Quartz service until the host stops, and
    /// exposes a reload entry point.
    /// </summary>
    public class SimpleSchedulerService : BackgroundService
    {
        private readonly QuartzSchedulerService _schedulerService;

        public SimpleSchedulerService(IServiceScopeFactory scopeFactory, IMapper mapper)
        {
            _schedulerService = new QuartzSchedulerService(scopeFactory, mapper);
        }

        /// <summary>
        /// Reloads and diffs the configuration. It has no effect until the scheduler has been
        /// started.
        /// </summary>
        public async Task updateEventConfiguration()
        {
            await _schedulerService.loadScheduledEventConfig();
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            //In order not to start schedulers before MML and IVM start we take 90 s for both components to start properly first and then spawn the scheduler
            await Task.Delay(90000, stoppingToken);
            // Cancellation during the delay makes Task.Delay throw before this check, so the
            // service exits without ever creating a scheduler.
            if(stoppingToken.IsCancellationRequested)
            {
                return;
            }

            Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: Service started.");
            // Creates and starts the scheduler and performs the first configuration load.
            await _schedulerService.StartAsync();

            try
            {
                while (!stoppingToken.IsCancellationRequested)// in a loop do not busy-wait by using a wait method
                {
                    // This loop only keeps ExecuteAsync alive. Cancellation makes Task.Delay throw
                    // OperationCanceledException, which the catch below logs.
                    await Task.Delay(60000, stoppingToken);
                }
            }
            catch (OperationCanceledException)
            {
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: Cancelation request for service received.");
            }
            finally //Ensure scheduller is always closed to avoid any SqLite lock errors
            {
                // This runs after a cancellation and after any other exception, so the scheduler
                // is shut down whenever the loop ends.
                await _schedulerService.StopAsync();
                Logger.Log((int)Logger.Source.SchedulerSrv, Logger.Level.Info, "SimpleScheduler: Service finished.");
            }
        }

    }
}
