/*
 * Provides mutual exclusion for async code through a one-slot semaphore: LockAsync waits for the
 * slot and returns a handle whose Dispose frees it, so callers hold the lock inside a using block.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Valdelio;

namespace Valdelio.Helpers
{
    // Alternative to lock() in async functions
    public class AsyncLock : IDisposable
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        public async Task<IDisposable> LockAsync()
        {
            // The semaphore has no owner, so a second LockAsync on the same call path waits until
            // the first handle is disposed.
            await _semaphore.WaitAsync();
            return new ReleaseHandle(_semaphore);
        }

        private class ReleaseHandle : IDisposable
        {
            private readonly SemaphoreSlim _semaphore;

            public ReleaseHandle(SemaphoreSlim semaphore)
            {
                _semaphore = semaphore;
            }

            public void Dispose()
            {
                _semaphore.Release();
            }
        }

        public void Dispose()
        {
            _semaphore?.Dispose();
        }
    }
}
