/*
 * Builds an sTankAlarmsSetup from a database Tanks row, filling the passed destination or a new
 * one. Nullable level alarms are divided by ten, the reverse of the multiplication by ten in the
 * other converters, and default to 0. Other thresholds default to 0, while the two temperature
 * thresholds default to -100. Probe settings are delegated to TankToProbeSetup.ProbeSetup.
 */
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using AutoMapper;

namespace Valdelio.Profiles
{
  public class TankAlarmsSetupTypeConverter : ITypeConverter<Tanks, sTankAlarmsSetup>
  {
    public sTankAlarmsSetup Convert(Tanks dbTank, sTankAlarmsSetup tankAlarms, ResolutionContext context)
    {
      if (tankAlarms==null) tankAlarms = new sTankAlarmsSetup();
      // TankNumber and TankGroup are required: reading Value of an empty one throws, and the !
      // operator adds no check.
      tankAlarms.TankId = (uint)dbTank.TankNumber!.Value;
      tankAlarms.GroupId = (uint)dbTank.TankGroup!.Value;
      // Division on a null alarm yields null, so ?? gives 0. An alarm of 1500 becomes 150.0.
      tankAlarms.LowLowProduct = dbTank.AlarmLl/10.0 ?? 0;
      tankAlarms.LowProduct = dbTank.AlarmL/10.0 ?? 0;
      tankAlarms.HighProduct = dbTank.AlarmH/10.0 ?? 0;
      tankAlarms.HighHighProduct = dbTank.AlarmHh/10.0 ?? 0;
      tankAlarms.HighWater = dbTank.AlarmWater/10.0 ?? 0;
      tankAlarms.HighHighWater = dbTank.AlarmHHWater/10.0 ?? 0;
      tankAlarms.TestVendThreshold = dbTank.TestVendThreshold ?? 0;
      tankAlarms.TheftThreshold = dbTank.TheftThreshold ?? 0;
      tankAlarms.LossesWarningThreshold = dbTank.LossesWarningThreshold ?? 0;
      tankAlarms.LossesAlarmThreshold = dbTank.LossesAlarmThreshold ?? 0;
      tankAlarms.UnaccountedDailyAlarmThreshold = dbTank.UnaccountedDailyAlarmThreshold ?? 0;
      tankAlarms.UnexpectedSaleThreshold = dbTank.UnexpectedSaleThreshold ?? 0;
      tankAlarms.UsePumpData = dbTank.AutoCalibrationEnabled;
      tankAlarms.ProbeSetup = TankToProbeSetup.ProbeSetup(dbTank);
      tankAlarms.TankDeliveryAlgorithm = 0;
      // A missing temperature threshold becomes -100, not the 0 used for the other thresholds.
      tankAlarms.HighTemperatureThreshold = dbTank.HighTemperatureThreshold ?? -100;
      tankAlarms.LowTemperatureThreshold = dbTank.LowTemperatureThreshold ?? -100;
      return tankAlarms;
    }
  }
}
