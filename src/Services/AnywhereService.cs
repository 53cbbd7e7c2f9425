/*
 * Runs the Anywhere link as a hosted loop around an AnywhereTask built with this service as its
 * owner, so the task can reach a fresh DataContext, the mapper, configuration and the
 * configuration repository through the accessor methods. Other code starts outgoing requests
 * through the Send methods, which only forward to the task. The AtgService is not a constructor
 * dependency but arrives later through SetAtgService, and ExecuteAsync waits for it before
 * entering the loop that calls the task's Work every two seconds until the host stops.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading;
using System.Threading.Tasks;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Dbsch;
using Valdelio.Anywhere;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Http;

namespace Valdelio.Services
{
    public class AnywhereService : BackgroundService
    {
        protected readonly IServiceScopeFactory _scopeFactory;
        private readonly IMapper _mapper;
        
        private AnywhereTask _anywhere;
        private IConfiguration _config;
        private readonly IConfigurationRepository _configRepository;
        private AtgService _atgService;

        public AnywhereService(IServiceScopeFactory scopeFactory, IConfiguration config, IMapper mapper, IConfigurationRepository configRepository)
        {
            _scopeFactory = scopeFactory;
            _mapper = mapper;
            _configRepository = configRepository;

            _config = config;
            _anywhere = new AnywhereTask(this);
        }

        /// <summary>
        /// Resolves a DataContext from a newly created scope on every call, so two calls give
        /// contexts from separate scopes rather than one shared instance.
        /// </summary>
        public DataContext DbContext()
        {
            var scope = _scopeFactory.CreateScope();
            return scope.ServiceProvider.GetRequiredService<DataContext>();
        }

        public IMapper Mapper()
        {
            return _mapper;
        }

        public IConfigurationRepository ConfigRepository()
        {
            return _configRepository;
        }

        public IConfiguration Config()
        {
            return _config;
        }

        public void SendQrCode(string rqCode)
        {
            _anywhere.SendQrCodeRequest(rqCode);
        }

        public void SendSettingsRequest()
        {
            _anywhere.SendSettingsRequest();
        }

        public void SendTankSetupRequest()
        {
            _anywhere.SendTankSetupRequest();
        }

        public void SendAlarmRequest()
        {
            _anywhere.SendAlarmRequest();
        }

        public void SendDeliveryRequest()
        {
            _anywhere.SendDeliveryRequest();
        }

        public void UpdateConfig()
        {
            _anywhere.UpdateConfig();
        }

        public DiagnosticAnywhereModel GetDiagnostic()
        {
            return _anywhere.GetDiagnostic();
        }

        /// <summary>
        /// Called from the AtgService constructor; until then _atgService is null and Atg() returns
        /// null.
        /// </summary>
        public void SetAtgService(AtgService atg)
        {
            _atgService = atg;
        }

        public AtgService Atg()
        {
            return _atgService;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            Logger.Log(Logger.Task.AnywhereService, Logger.Level.Info, "Anywhere Service starting...");

            await Task.Delay(2000, stoppingToken);

            // Initialization runs before the wait for the AtgService, so the task is set up even
            // while the ATG side has not registered yet.
            _anywhere.Initialize(stoppingToken);

            // GetBootInfo on a still-null _atgService throws NullReferenceException, which is how
            // this loop tells that SetAtgService has not run yet; it then retries every two
            // seconds.
            bool bWaitForAtg = true;
            while (!stoppingToken.IsCancellationRequested & bWaitForAtg)
            {
                try
                {
                    _atgService.GetBootInfo();
                    bWaitForAtg = false;
                }
                catch (NullReferenceException)
                {
                    await Task.Delay(2000, stoppingToken);
                }
            }

            Logger.Log(Logger.Task.AnywhereService, Logger.Level.Info, "Anywhere Service started");

            while (!stoppingToken.IsCancellationRequested)
            {
                // The exception filter excludes cancellation, so a stop request leaves the loop
                // instead of being logged as a failed pass; any other exception is logged and the
                // next pass follows after the usual two-second delay.
                try
                {
                    await _anywhere.Work();
                }
                catch (Exception exception) when (!(exception is OperationCanceledException))
                {
                    Logger.Log(Logger.Task.AnywhereService, Logger.Level.Info, $"Anywhere Service: Work failed: {exception.Message}");
                }

                await Task.Delay(2000, stoppingToken);
            }

            _anywhere.Deinitialize();

            Logger.Log(Logger.Task.AnywhereService, Logger.Level.Info, "Anywhere Service finished");
        }

    }
}
