/*
 * Drives an EltanoTask in a hosted loop: after a two-second delay it initializes the task, then
 * calls Work every two seconds, logging failed passes, and deinitializes the task when the loop
 * ends. The task receives this service so it can reach a fresh DataContext, the mapper and the
 * configuration repository. UpdateConfig and SendAlarmRequest forward to the task, and AtgService
 * reaches SendAlarmRequest through its own relay.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Threading.Tasks;
using System.Threading;
using Valdelio.Dbsch;
using Valdelio.Eltano;
using AutoMapper;
using Valdelio.Repositories;

namespace Valdelio.Services
{
    /// <summary>
    /// Hosted worker for the inventory-reconciliation partner link. It forwards config and alarm
    /// requests to the EltanoTask that it owns.
    /// </summary>
    public class EltanoService : BackgroundService
    {
        protected readonly IServiceScopeFactory _scopeFactory;
        private readonly IMapper _mapper;

        private EltanoTask _eltano;
        private IConfiguration _config;
        private readonly IConfigurationRepository _configRepository;


        public EltanoService(IServiceScopeFactory scopeFactory, IConfiguration config, IMapper mapper, IConfigurationRepository configRepository)
        {
            _scopeFactory = scopeFactory;
            _mapper = mapper;
            _configRepository = configRepository;

            _config = config;
            _eltano = new EltanoTask(this);
        }

        /// <summary>
        /// Every call resolves a DataContext from a new scope.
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

        public void UpdateConfig()
        {
            _eltano.UpdateConfig();
        }

        public void SendAlarmRequest()
        {
            _eltano.SendAlarmRequest();
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            await Task.Delay(2000, stoppingToken);

            _eltano.Initialize();

            Logger.Log(Logger.Task.EltanoService, Logger.Level.Info, "EltanoService started");

            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    // The token is passed into Work, and the filter lets cancellation propagate
                    // instead of logging it; any other exception only skips this pass.
                    await _eltano.Work(stoppingToken);
                }
                catch (Exception exception) when (!(exception is OperationCanceledException))
                {
                    Logger.Log(Logger.Task.EltanoService, Logger.Level.Info, $"EltanoService: Work failed: {exception.Message}");
                }

                // This pause follows every pass, successful or not.
                await Task.Delay(2000, stoppingToken);
            }

            _eltano.Deinitialize();

            Logger.Log(Logger.Task.EltanoService, Logger.Level.Info, "EltanoService finished");
        }


    }
}
