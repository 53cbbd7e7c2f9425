using Microsoft.Extensions.Hosting;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Valdelio.Services
{

    /// <summary>
    /// Hosted-service base class. ExecuteAsync runs until the stop token is cancelled by StopAsync
    /// or Dispose.
    /// </summary>
    public abstract class BackgroundService : IHostedService, IDisposable
    {
        private Task _executingTask;
        private readonly CancellationTokenSource _stoppingToken = new CancellationTokenSource();
        
        
        protected BackgroundService()
        {
        }

        protected abstract Task ExecuteAsync(CancellationToken stoppingToken);
        
        public virtual Task StartAsync(CancellationToken cancellationToken)
        {
            // Store the task we're executing
            _executingTask = ExecuteAsync(_stoppingToken.Token);

            // If the task is completed then return it, this will bubble cancellation and failure to the caller
            if (_executingTask.IsCompleted)
            {
                return _executingTask;
            }

            // Otherwise it's running
            return Task.CompletedTask;
        }


        /// <summary>
        /// Cancels the loop, then waits until the loop finishes or the host's stop token fires,
        /// whichever happens first.
        /// </summary>
        public virtual async Task StopAsync(CancellationToken cancellationToken)
        {
            // Stop called without start
            if (_executingTask == null)
            {
                return;
            }

            try
            {
                // Signal cancellation to the executing method
                _stoppingToken.Cancel();
            }
            finally
            {
                // Wait until the task completes or the stop token triggers
                await Task.WhenAny(_executingTask, Task.Delay(Timeout.Infinite, cancellationToken));
            }

        }
        
        /// <summary>
        /// Disposing only cancels the token. It does not wait for the running task.
        /// </summary>
        public virtual void Dispose()
        {
            _stoppingToken.Cancel();
        }

    }

}
