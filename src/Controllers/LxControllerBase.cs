/*
 * Serves as the base for controllers that record a running timestamp after changes. When it is
 * built without a configuration repository the helper does nothing, so derived classes may call it
 * unconditionally.
 */
using Valdelio.Repositories;

using Microsoft.AspNetCore.Mvc;

namespace Valdelio.Controllers
{
    public abstract class LxControllerBase : ControllerBase
    {
        protected readonly IConfigurationRepository _configRepository;

        public LxControllerBase(IConfigurationRepository configRepository)
        {
            _configRepository = configRepository;
        }

        public LxControllerBase()
        {
            _configRepository = null;
        }

        protected async Task UpdateRunningTimestamp()
        {
            if (_configRepository == null)
                return;

            await _configRepository.UpdateRunningTimestamp();
        }
    }
}
