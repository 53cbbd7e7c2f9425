/*
 * Builds the tank manager settings from the application settings model through a custom AutoMapper
 * converter, choosing the reference temperature, the delivery algorithm and the end-of-day time.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    /// <summary>
    /// Profile to use with Automapper 
    /// Convert Settings Model into TankManager.sManagerData
    /// </summary>
    public class TankManagerProfile : Profile
    {
        public TankManagerProfile()
        {
            this.CreateMap<SettingsModel, sManagerData>().ConvertUsing(new TankManagerTypeConverter());

        }
    }

    /// <summary>
    /// Convert settings manager into TankManger.sManagerData
    /// </summary>
    public class TankManagerTypeConverter : ITypeConverter<SettingsModel, sManagerData>
    {
        /// <summary>
        /// Reuses a supplied destination or creates a new one. settings.System, Site and Shift must
        /// be non-null, since each is read without a check.
        /// </summary>
        public sManagerData Convert(SettingsModel settings, sManagerData managerData, ResolutionContext context)
        {
            if (managerData == null) managerData = new sManagerData();


            // Any reference below 15.1, such as 15, selects the 15 °C setting; 15.1 and above,
            // such as 60, selects 60 °F.
            managerData.TankReferenceTemperature = settings.System.ReferenceTemperature < 15.1
                ? eReferenceTemperature.ETReferenceTemp15C
                : eReferenceTemperature.ETReferenceTemp60F;

            // Stable is the default and is replaced only when the site enables fast delivery.
            managerData.TankDeliveryAlgorithm = eDeliveryAlgorithm.ETDeliveryAlgorithmStable;

            if (settings.Site.FastDeliveryAlgorithm)
                managerData.TankDeliveryAlgorithm = eDeliveryAlgorithm.ETDeliveryAlgorithmFast;

            managerData.EndOfDayTime = (int)settings.Shift.EndOfDay;

            return managerData;
        }
    }

}
