/*
 * Runs the data retention work once a day at a configured time of day. After a 20-minute start-up
 * delay (1200000 ms) the loop reads the settings about every 45 seconds, and when the current hour
 * and minute match the configured time it calls DataRetentionTask.Work, which can reach the
 * retention periods, repository and database through this service's accessors. A failed check or
 * purge is logged and the loop continues; cancellation ends the method.
 */
using Microsoft.Extensions.Hosting;
using System;
using System.Threading;
using System.Threading.Tasks;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Valdelio.DataRetention;

namespace Valdelio.Services
{
    public class DataRetentionService : BackgroundService
    {

        private readonly DataRetentionTask _dataRetention;

        /// <summary>
        /// Refreshed from settings on every CheckStartingTime call, so the accessors report the
        /// values read by the latest check.
        /// </summary>
        private int _retentionMonths;
        private int _retentionMonthsCompliance;

        protected readonly IServiceScopeFactory _scopeFactory;

        private readonly IConfigurationRepository _configRepository;

        public int RetentionMonths()
        {
            return _retentionMonths;
        }

        public int RetentionMonthsCompliance()
        {
            return _retentionMonthsCompliance;
        }

        public IConfigurationRepository ConfigurationRepository()
        {
            return _configRepository;
        }

        public DataRetentionService(IServiceScopeFactory scopeFactory, IConfigurationRepository configRepository)
        {
            _configRepository = configRepository;

             _scopeFactory = scopeFactory;

            _dataRetention = new DataRetentionTask(this);
        }

        public DataContext DbContext()
        {
            var scope = _scopeFactory.CreateScope();
            return scope.ServiceProvider.GetRequiredService<DataContext>();
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            try
            {
                await Task.Delay(1200000, stoppingToken);

                Logger.Log (Logger.Task.DataRetention, Logger.Level.Info, "DataRetentionService started");
                
                while (!stoppingToken.IsCancellationRequested)
                {
                    try
                    {
                        if (CheckStartingTime())
                        {
                                await _dataRetention.Work(this, stoppingToken);

                                // The extra 20 seconds on top of the 45-second wait puts the next
                                // check at least 65 seconds later, past the matching minute, so
                                // the work does not start twice within that minute.
                                await Task.Delay(20000, stoppingToken);
                        }
                    }
                    catch (Exception exception) when (!(exception is OperationCanceledException))
                    {
                        Logger.Log(Logger.Task.DataRetention, Logger.Level.Info, $"DataRetentionService: Check or purge failed: {exception.Message}");
                    }
                    // With checks roughly 45 seconds apart, every minute sees at least one check
                    // as long as a single pass takes under 15 seconds.
                    await Task.Delay(45000, stoppingToken);
                }
                return;

            }
            catch (OperationCanceledException)
            {
                // Any cancellation, from a delay or from Work, ends up here; the finally block
                // logs completion on every exit path.
                Logger.Log(Logger.Task.DataRetention, Logger.Level.Info, "DataRetentionService: Cancelation request for service received.");
                return;
            }
            finally
            {
                Logger.Log(Logger.Task.DataRetention, Logger.Level.Info, "DataRetentionService: Service finished.");
            }
        }

        private bool CheckStartingTime()
        {
            // Waits synchronously for the settings, then keeps the retention periods for the
            // accessors.
            DataRetentionSettingsModel settings = _configRepository.GetSettingsAsync().Result.DataRetention;

            string Time = settings.Time;
            _retentionMonths = (int)settings.Months;
            _retentionMonthsCompliance = (int)settings.MonthsCompliance;

            int hour, minute;
            try
            {
                // Time is expected as "H:M"; for example "02:30" gives hour 2 and minute 30. A
                // null value, a missing colon or non-numeric parts throw and fall back to 03:10.
                hour = int.Parse(Time.Split(':')[0]);
                minute = int.Parse(Time.Split(':')[1]);
            }
            catch (Exception exception)
            {
                hour = 3;
                minute = 10;
                Logger.Log(Logger.Task.DataRetention, Logger.Level.Info, $"Wrong data retention time {exception.Message} [{Time}]");

            }

            var now = DateTime.Now;

            // True for the whole matching minute, so the loop's timing, not this method, keeps the
            // work to one run per day.
            if (now.Hour == hour && now.Minute == minute)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
