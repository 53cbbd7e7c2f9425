/*
 * Builds the setup record for one tank from its database row, then refines that record from
 * product labels, relay settings and product types. TankSetupDataTypeConverter has to run first,
 * because the other three converters return null when no setup is given and they read its
 * ProductId or RecirculationOutput. The recirculation output type and address are packed into one
 * logical output address. TankSetupRelayConverter unpacks that address into a relay location and
 * number to find the relay's settings. Database values that are missing or not positive fall back
 * to fixed defaults.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Models;
using Valdelio.Helpers;

namespace Valdelio.Profiles
{
    public class TankSetupDataTypeConverter : ITypeConverter<Tanks, sTankSetupData>
    {
        public sTankSetupData Convert(Tanks dbTank, sTankSetupData tankSetup, ResolutionContext context)
        {
            // AutoMapper passes null when it has no destination; in that case a fresh record is
            // created and filled.
            if (tankSetup == null)
                tankSetup = new sTankSetupData();
            tankSetup.Id = (uint)dbTank.TankNumber.Value;
            tankSetup.Address = 0;
            // TryParse leaves temp at 0 for a serial that is not a number, so Address stays 0. A
            // serial such as 99999999999 parses but exceeds uint.MaxValue, so Address is reset to
            // 0.
            long temp;
            if (long.TryParse(dbTank.Serial, out temp)) 
                tankSetup.Address = (uint)temp;
            if (temp > uint.MaxValue)
                tankSetup.Address = 0;
            tankSetup.GroupId = (uint)dbTank.TankGroup.Value;
            tankSetup.GroupOrderIdx = 0;
            // ProductName starts as the tank description and is replaced only when
            // TankProductNameTypeConverter finds a label with the same ProductId.
            tankSetup.Name = dbTank.TankDescription;
            tankSetup.ProductId = (uint)dbTank.ProductFamily.Value;
            tankSetup.ProductName = tankSetup.Name;
            tankSetup.UseBottomThermistor = true;
            tankSetup.ThermalAlgorithm = eProductExpansionAlgo.TANK_TEA_REGULAR;
            tankSetup.UsePumpData = dbTank.AutoCalibrationEnabled;
            // Stored offsets are divided by ten, so 25 becomes 2.5. The same scaling applies to
            // Diameter, MinWaterLevel, the non-924 AEF thresholds and ManifoldOffset.
            tankSetup.ProductOffset = dbTank.OffsetProduct.Value / 10.0;
            tankSetup.WaterOffset = dbTank.OffsetWater.Value / 10.0;
            // The compensated manual density wins when it is positive, then the manual density,
            // then 760. For example, comp 0 with manual 835 gives 835.
            if ((dbTank.DensityCompManual ?? 0) > 0)
                tankSetup.ProductDensity = dbTank.DensityCompManual.Value;
            else
                if ((dbTank.DensityManual ?? 0) > 0)
                tankSetup.ProductDensity = dbTank.DensityManual.Value;
            else
                tankSetup.ProductDensity = 760; // to prevent misscalculation, if density is manual and it is not set.
            tankSetup.DensityTemperature = -100;
            tankSetup.Shape = eTankShape.TS_STRAPP_TABLE;
            tankSetup.Diameter = dbTank.MaxLevel.Value / 10.0;
            tankSetup.MaxVolume = dbTank.MaxVolume.Value;
            tankSetup.SafeVolume = dbTank.SafeWorkingCapacity ?? 0.0;
            tankSetup.EndsRadius = 0;
            tankSetup.bCorrectionTable = true;
            // A non-positive start threshold becomes 100. A non-positive end threshold becomes a
            // tenth of the start threshold, so a start of 250 gives an end of 25.
            tankSetup.MinDeliveryThreshold = (dbTank.DeliveryStarting ?? 0.0) > 0 ? dbTank.DeliveryStarting ?? 0.0 : 100.0;  //Note: for sync data display only, firmware use default settings value
            tankSetup.EndDeliveryThreshold = (dbTank.DeliveryEnding ?? 0.0) > 0 ? dbTank.DeliveryEnding ?? 0.0 : tankSetup.MinDeliveryThreshold / 10.0; //Note: for sync data display only, firmware use default settings value
            tankSetup.StableDeliveryTimer = (int)(dbTank.StableDeliveryTime ?? 0);
            tankSetup.UnstableDeliveryTimer = (int)(dbTank.UnstableDeliveryTime ?? 0);
            // The unstable timer is capped at the stable timer: stable 30 with unstable 60 leaves
            // both at 30.
            if (tankSetup.UnstableDeliveryTimer > tankSetup.StableDeliveryTimer) tankSetup.UnstableDeliveryTimer = tankSetup.StableDeliveryTimer;
            tankSetup.TimedLeakTestVolumePercent = 10; //Note: for sync data display only, firmware use custom settings value
            tankSetup.VolumetricTimedLeakTestVolumePercent = 95; //Note: for sync data display only, firmware use custom settings value
            tankSetup.TankAutoTimedLeakTestDuration = (int)(dbTank.AutoLeakTestDuration ?? 0);
            tankSetup.TankAutoTimedLeakTestVolumePercent = (int)(dbTank.AutoLeakTestVolumePercent ?? 0);
            // A custom leak rate is used when present. Otherwise the rate is MaxVolume / MaxLevel
            // when MaxLevel is positive and the ratio exceeds 1, or 1 when the ratio does not. The
            // rate is 11 when MaxLevel is missing or not positive. The result is rounded to one
            // decimal: 60000 over 3000 gives 20.
            tankSetup.CustomTankLeakRate = Math.Round(dbTank.CustomTankLeakRate ?? ((dbTank.MaxLevel ?? 0) > 0 ? ((dbTank.MaxVolume ?? 1) / (dbTank.MaxLevel ?? 1) > 1 ? (dbTank.MaxVolume ?? 0) / (dbTank.MaxLevel ?? 1) : 1) : 11), 1);
            // The probe setup built here decides, through its ProbeType, which set of AEF
            // thresholds is used further down.
            tankSetup.ProbeSetup = TankToProbeSetup.ProbeSetup(dbTank);
            tankSetup.MeasuredDensityTolerance = dbTank.MeasuredDensityTolerance;
            tankSetup.WaterOffset2 = 0.0;
            // The evaporation factor is stored as a percentage and becomes a fraction, so 5 gives
            // 0.05.
            tankSetup.EvaporationFactor = (dbTank.EvaporationFactor ?? 0.0) / 100.0;
            tankSetup.VaporRecoveryType = (int)(dbTank.VaporRecoveryType ?? 0);
            tankSetup.TestVendThreshold = dbTank.TestVendThreshold ?? 0.0;
            tankSetup.TheftThreshold = dbTank.TheftThreshold ?? 0.0;
            tankSetup.LossesWarningThreshold = dbTank.LossesWarningThreshold ?? 0.0;
            tankSetup.LossesAlarmThreshold = dbTank.LossesAlarmThreshold ?? 0.0;
            tankSetup.LossesAverageTime = (int)(dbTank.LossesAverageTime ?? 0);
            tankSetup.UnaccountedDailyAlarmThreshold = dbTank.UnaccountedDailyAlarmThreshold ?? 0.0;
            tankSetup.UnaccountedDailyAlarmType = 0;
            tankSetup.UnexpectedSaleThreshold = dbTank.UnexpectedSaleThreshold ?? 0.0;
            // A calibration value that is null or not positive falls back to its own default: 25
            // segments, low segment 5, high segment 20, at most 9 cycles and 5 required cycles.
            tankSetup.NumOfCalibrationSegments = (int)((dbTank.NumberOfCalibrationSegments ?? 0) <= 0 ? 25 : dbTank.NumberOfCalibrationSegments);
            tankSetup.LowCalibrationSegment = (int)((dbTank.LowCalibrationSegment ?? 0) <= 0 ? 5 : dbTank.LowCalibrationSegment);
            tankSetup.HighCalibrationSegment = (int)((dbTank.HighCalibrationSegment ?? 0) <= 0 ? 20 : dbTank.HighCalibrationSegment);
            tankSetup.MaxCalibrationCycles = (int)((dbTank.MaxCalibrationCycles ?? 0) <= 0 ? 9 : dbTank.MaxCalibrationCycles);
            tankSetup.NumOfCalibrationCycles = (int)((dbTank.RequiredCalibrationCycles ?? 0) <= 0 ? 5 : dbTank.RequiredCalibrationCycles);
            // With auto calibration off, the reference chart is always used. With it on, the
            // reference chart is used unless the calibrated strapping table is chosen, and a null
            // choice counts as using the reference chart.
            tankSetup.UseReferenceTankChart = dbTank.AutoCalibrationEnabled ? !dbTank.UseCalibratedStraptable ?? true : true;
            tankSetup.TankExpansionCoefficient = 0.0;
            tankSetup.TankEnabled = dbTank.Enabled;
            tankSetup.MinWaterLevel = dbTank.WaterMinFloatLevel.Value / 10.0;

            // The 924A and 924B probes take the water and separation thresholds unscaled and zero
            // both outer thresholds. All other probe types take the four AEF values divided by
            // ten.
            if (tankSetup.ProbeSetup.ProbeType == eTankProbeType.TPT_PV_924A || tankSetup.ProbeSetup.ProbeType == eTankProbeType.TPT_PV_924B)
            {
                tankSetup.AefT1OuterThreshold = 0.0;
                tankSetup.DensityAefT1Inner_WaterThreshold = dbTank.AefWaterThreshold;
                tankSetup.AefT2OuterThreshold = 0.0;
                tankSetup.DensityAefT2Inner_SeparationThreshold = dbTank.AefSeparationThreshold;
            }
            else
            {
                // Dividing a null by 10.0 stays null, so the ?? gives 0.0 for a missing value.
                tankSetup.AefT1OuterThreshold = (dbTank.AefT1Outer / 10.0) ?? 0.0;
                tankSetup.DensityAefT1Inner_WaterThreshold = (dbTank.AefT1Inner / 10.0) ?? 0.0;
                tankSetup.AefT2OuterThreshold = (dbTank.AefT2Outer / 10.0) ?? 0.0;
                tankSetup.DensityAefT2Inner_SeparationThreshold = (dbTank.AefT2Inner / 10.0) ?? 0.0;
            }
            tankSetup.DensityThresholdTemperature = 15.0;
            tankSetup.ThermalExpansionCoeff = dbTank.ThermalExpansionCoeff ?? 0.0;
            tankSetup.ProbeCustomTLT = dbTank.ProbeCustomTLT;
            tankSetup.AutoLeakTestType = (eAutoLeakTestType)dbTank.AutoLeakTestType;
            
            tankSetup.ManifoldOffset = dbTank.ManifoldOffset / 10.0;
            tankSetup.ManifoldType = (eManifoldType)(dbTank.ManifoldType ?? 0);
            tankSetup.LCMode = dbTank.LargeTankMode;
            tankSetup.HTMode = dbTank.HighThroughputMode;

            //for sync data display only, firmware use custom settings value
            tankSetup.TankAutoTLTRepetition = (uint)(dbTank.AutoLeakTestType == 2 ? dbTank.SldLeakTestRepetition ?? 0 : dbTank.AutoLeakTestRepetition ?? 0);
            tankSetup.TankAutoTLTWarningPeriod = (uint)(dbTank.AutoLeakTestType == 2 ? dbTank.SldLeakTestWarningPeriod ?? 0 : dbTank.AutoLeakTestWarningPeriod ?? 0);
            tankSetup.SldLeakTestRepetition = (uint)(dbTank.AutoLeakTestType != 2 ? dbTank.AutoLeakTestRepetition ?? 0 : dbTank.SldLeakTestRepetition ?? 0);
            tankSetup.SldLeakTestWarningPeriod = (uint)(dbTank.AutoLeakTestType != 2 ? dbTank.AutoLeakTestWarningPeriod ?? 0 : dbTank.SldLeakTestWarningPeriod ?? 0);

            tankSetup.SldRetestLimit = (uint)(dbTank.SldRetestLimit ?? 0);
            tankSetup.Serialize = dbTank.Serialize ?? 0;
            tankSetup.LowDensityThreshold = dbTank.LowDensityThreshold;
            tankSetup.HighDensityThreshold = dbTank.HighDensityThreshold;
            // A missing temperature threshold becomes -100, the same value that DensityTemperature
            // is set to above.
            tankSetup.HighTemperatureThreshold = dbTank.HighTemperatureThreshold ?? -100.0;
            tankSetup.LowTemperatureThreshold = dbTank.LowTemperatureThreshold ?? -100.0;
            tankSetup.RecirculationEnabled = dbTank.RecirculationEnabled;
            // The array always has 10 slots. Sensors beyond the tenth are ignored, unused slots
            // stay 0, and a null sensor address gives 0.
            tankSetup.RecirculationSensorsAddress = new uint[10];
            for (int recirInx = 0; recirInx < 10 && recirInx < dbTank.RecirculationSensors.Count; recirInx++)
                tankSetup.RecirculationSensorsAddress[recirInx] = (uint)(dbTank.RecirculationSensors[recirInx].RecirculationSensorsAddress ?? 0);
            tankSetup.RecirculationOutput = new sDeviceAddress();
            var tempType = dbTank.RecirculationOutputType;
            tankSetup.RecirculationOutput.Address = (uint)(dbTank.RecirculationOutputAddress ?? 0);
            // Output types other than -1, 1, 2, 3, 4, 5, 11 and 12, or an address of 0, give no
            // owner and an address of 0. Type -1 marks a line and keeps its address unchanged. All
            // other accepted types become a logical output.
            if ((tempType != -1 && tempType != 1 && tempType != 2 && tempType != 3 && tempType != 4 && tempType != 5 && tempType != 11 && tempType != 12) 
                || tankSetup.RecirculationOutput.Address == 0)
            {
                tankSetup.RecirculationOutput.Type = eClassIdentity.NO_OWNER;
                tankSetup.RecirculationOutput.Address = 0;
            }
            else if (tempType == -1)
            {
                tankSetup.RecirculationOutput.Type = eClassIdentity.CLASS_LINE;
            }
            else
            {
                tankSetup.RecirculationOutput.Type = eClassIdentity.CLASS_LOGICAL_OUTPUT;
            }
            if (tankSetup.RecirculationOutput.Type == eClassIdentity.CLASS_LOGICAL_OUTPUT)
                tankSetup.RecirculationOutput.Address += (uint)(tempType == 1 ? 36 : tempType == 2 ? 56 : tempType == 3 ? 76 : tempType == 5 ? 4 : tempType == 11 ? 52 : tempType == 12 ? 72 : 0);
            return tankSetup;
        }
    }

    public class TankProductNameTypeConverter : ITypeConverter<sProductLabels, sTankSetupData>
    {
        public sTankSetupData Convert(sProductLabels labels, sTankSetupData tankSetup, ResolutionContext context)
        {
            // Returns null without a setup, so this converter only refines a record already built
            // by TankSetupDataTypeConverter.
            if (tankSetup == null) return null;
            // The first label whose Id equals the ProductId is used. When nothing matches, the
            // tank description set earlier remains the product name.
            sProductLabel label = labels.Label.Where(r => r.Id == tankSetup.ProductId).FirstOrDefault();
            if (label != null)
                tankSetup.ProductName = label.Data;
            return tankSetup;
        }
    }

    public class TankSetupRelayConverter : ITypeConverter<List<RelaysSettings>, sTankSetupData>
    {
        public sTankSetupData Convert(List<RelaysSettings> dbRelaysSettings, sTankSetupData tankSetup, ResolutionContext context)
        {
            if (tankSetup == null) return null;
            var relay = (RelaysSettings)null;
            long Location = 0;
            long RelayNumber = 0;
            // Only logical outputs are decoded. A line or a no-owner output leaves Location at 0,
            // so no relay is looked up and the defaults below apply.
            if (tankSetup.RecirculationOutput.Type == eClassIdentity.CLASS_LOGICAL_OUTPUT)
            {
                // These ranges undo the offsets added when the setup was built. Address 59 gives
                // location 2, relay 3, and address 11 gives location 5, relay 7. An address
                // outside every range, such as 97, leaves both values at 0.
                if (tankSetup.RecirculationOutput.Address >= 1 && tankSetup.RecirculationOutput.Address <= 4)
                {
                    Location = 4; RelayNumber = tankSetup.RecirculationOutput.Address;
                }
                else if (tankSetup.RecirculationOutput.Address >= 5 && tankSetup.RecirculationOutput.Address <= 36)
                {
                    Location = 5; RelayNumber = tankSetup.RecirculationOutput.Address - 4;
                }
                else if (tankSetup.RecirculationOutput.Address >= 37 && tankSetup.RecirculationOutput.Address <= 52)
                {
                    Location = 1; RelayNumber = tankSetup.RecirculationOutput.Address - 36;
                }
                else if (tankSetup.RecirculationOutput.Address >= 57 && tankSetup.RecirculationOutput.Address <= 72)
                {
                    Location = 2; RelayNumber = tankSetup.RecirculationOutput.Address - 56;
                }
                else if (tankSetup.RecirculationOutput.Address >= 77 && tankSetup.RecirculationOutput.Address <= 96)
                {
                    Location = 3; RelayNumber = tankSetup.RecirculationOutput.Address - 76;
                }
                else if (tankSetup.RecirculationOutput.Address >= 53 && tankSetup.RecirculationOutput.Address <= 56)
                {
                    Location = 11; RelayNumber = tankSetup.RecirculationOutput.Address - 52;
                }
                else if (tankSetup.RecirculationOutput.Address >= 73 && tankSetup.RecirculationOutput.Address <= 76)
                {
                    Location = 12; RelayNumber = tankSetup.RecirculationOutput.Address - 72;
                }

            }
            if (RelayNumber != 0 && Location != 0)
                relay = dbRelaysSettings.Where(r => r.RelayNumber == RelayNumber && r.Location == Location).FirstOrDefault();
            if (relay != null)
            {
                // Silence is enabled when the relay does not switch off at event end. Polarity is
                // inverted only when InvertPolarity is true, so a null value leaves polarity
                // unchanged.
                tankSetup.RecirculationOutputSilenceEnable = !relay.OffAtEventEnd;
                tankSetup.RecirculationOutputPolarityChange = relay.InvertPolarity ?? false ? eOutputPolarity.POLARITY_INVERT : eOutputPolarity.POLARITY_NO_CHANGE;
                tankSetup.RecirculationOutputAutoResetTime = (uint)relay.AutoResetTime;
            }
            else
            {
                // With no matching relay, the output keeps its plain behaviour: no silence, no
                // polarity change and no auto reset.
                tankSetup.RecirculationOutputSilenceEnable = false;
                tankSetup.RecirculationOutputPolarityChange = eOutputPolarity.POLARITY_NO_CHANGE;
                tankSetup.RecirculationOutputAutoResetTime = 0;
            }
            return tankSetup;
        }
    }

    public class TankProductTypeConverter : ITypeConverter<List<ProductTypeModel>, sTankSetupData>
    {
        public sTankSetupData Convert(List<ProductTypeModel> products, sTankSetupData tankSetup, ResolutionContext context)
        {
            if (tankSetup == null) return null;
            // The product is matched on its Key against the tank's ProductId. When no product
            // matches, the algorithm and coefficient from the base converter stay as they were.
            var product = products.Where(r => r.Key == (long)tankSetup.ProductId).FirstOrDefault();
            if (product != null)
            {
                // A ThermalAlgorithm of 0 selects the regular expansion method, and any other
                // value selects the API method.
                tankSetup.ThermalAlgorithm = product.ThermalAlgorithm == 0 ? eProductExpansionAlgo.TANK_TEA_REGULAR : eProductExpansionAlgo.TANK_TEA_API_615_6B_6D;
            // The tank's own coefficient is kept only when it lies strictly between 0.000001 and
            // 0.999999. Any other value, such as the 0 that comes from a null database field, is
            // replaced by the product's CoeffComp.
            if (tankSetup.ThermalExpansionCoeff < 0.000001 || tankSetup.ThermalExpansionCoeff > 0.999999)
                    tankSetup.ThermalExpansionCoeff = product.CoeffComp;
            }

            return tankSetup;
        }
    }
}
