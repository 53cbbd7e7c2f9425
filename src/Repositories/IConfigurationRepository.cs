using System.Threading.Tasks;
using System.Collections.Generic;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Repositories
{
	#region IConfigurationRepository

	public interface IConfigurationRepository
    {
        Task<long> NumberOfTanks();
        Task<long> NumberOfLlds();

        Task<SettingsModel> GetSettingsAsync();
        Task<long> SetSettingsAsync(SettingsModel newSettings);
        Task<long> ResetAnywhereSettings();

        Task<List<TankRepositoryModel>> GetTanksAsync();
        Task<TankRepositoryModel> GetTankAsync(long tankNumber);
        Task<List<Tanks>> GetDbTanksAsync();

        Task<List<LldRepositoryModel>> GetLldsAsync();
        /// <summary>
        /// Leak detectors are looked up by their own LLD number (not the tank number they belong to).
        /// </summary>
        Task<LldRepositoryModel> GetLldAsync(long lldNumber);

        Task<OptionsModel> GetOptionsAsync();

        Task<List<ProductTypes>> GetProductTypesAsync();

        /// <summary>
        /// Call after applying settings from SetSettingsAsync so the change is marked as taken up.
        /// </summary>
        void SettingsApplied(); // call this after done applying "newSettings"
        void ReloadOptions();

        /// <summary>
        /// The Reload methods refresh cached values after stored data changes; call the matching
        /// one after writing settings, tanks, leak detectors or options.
        /// </summary>
        void ReloadSettings();
        void ReloadTanks();
        void ReloadLlds();

        Task UpdateRunningTimestamp();
    }

	#endregion
}
