/*
 * Maps one tank's live gauge reading into a measurement model for AutoMapper, and fills the
 * destination in place when one is supplied. Level values are scaled by ten, total volumes include
 * water, only the first entry of each density array is read, and the two status bytes are packed
 * into one value.
 */
using AutoMapper;
using System;
using Valdelio.AtgNotification;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class TankDataDataTypeConverter : ITypeConverter<sTankLogicalData, MeasurementModel>
    {
        public MeasurementModel Convert(sTankLogicalData tankData, MeasurementModel tank, ResolutionContext context)
        {
            // AutoMapper passes null when it has no destination, so a new model is made. Otherwise
            // the given model is filled in place, and fields not set here keep their earlier
            // values.
            if (tank == null)
                tank = new MeasurementModel();
            tank.TankNumber = tankData.Id;
            // Every level field is multiplied by 10 (product, water, density, AEF and density
            // meter levels), so a reading of 123.4 becomes 1234.
            tank.ProductLevel = tankData.ProductLevel * 10;
            // Both total volumes add the water volume: gross 1000 plus water 20 gives 1020. The
            // compensated volume uses the net volume instead of the gross one.
            tank.ProductVolume = tankData.GrossProductVolume + tankData.WaterVolume;
            tank.ProductVolumeComp = tankData.NetProductVolume + tankData.WaterVolume;
            tank.WaterLevel = tankData.WaterLevel * 10;
            tank.WaterVolume = tankData.WaterVolume;
            tank.Temperature = tankData.AverageTemperature;
            tank.TemperatureComp = tankData.BaseTemperature;
            // A missing or empty density level array gives 0.
            tank.DensityLevel = (tankData.MeasuredDensityLevel != null && tankData.MeasuredDensityLevel.Length != 0) ? tankData.MeasuredDensityLevel[0] * 10 : 0;
            tank.Density = tankData.ProductDensityForCalculation;
            tank.DensityComp = tankData.ProductBaseDensityForCalculation;
            tank.Ullage = tankData.Ullage;
            tank.Weight = tankData.ProductWeight;
            // Bit 0x01 of the status sets the no-link flags. Because they are ORed in, bits
            // already set on a reused model stay set, and a clear bit never removes them.
            if ((tankData.Status & 0x01) != 0)
            {
                tank.ProbeStatus |= DeviceConstants.DeviceStatusNoLink.EventMask1;
                tank.ProbeStatusEx |= DeviceConstants.DeviceStatusNoLink;
            }
            tank.AtgTankStatus = tankData.Status;
            // StatusEx goes into the second byte above Status, so Status 0x05 and StatusEx 0x02
            // give 0x0205.
            tank.AtgTankStatus |= tankData.StatusEx << 8;
            tank.BottomTemperature = tankData.BottomThermTemperature;
            tank.Th1Temperature = tankData.Th1Temperature;
            tank.Th2Temperature = tankData.Th2Temperature;
            tank.Th3Temperature = tankData.Th3Temperature;
            tank.Th4Temperature = tankData.Th4Temperature;
            tank.Th5Temperature = tankData.Th5Temperature;
            tank.FinePgAefLevel = tankData.FinePgAefLevel * 10;
            tank.AefDens = tankData.MeasuredAefDensity;
            tank.AefDensComp = tankData.MeasuredAefBaseDensity;
            // Only the first measured density entry is used, and a null or empty array gives 0.
            // The same applies to the density meter levels below.
            tank.MeasureDens = (tankData.MeasuredDensity != null && tankData.MeasuredDensity.Length != 0) ? tankData.MeasuredDensity[0] : 0;
            tank.MeasureDensComp = (tankData.MeasuredBaseDensity != null && tankData.MeasuredBaseDensity.Length != 0) ? tankData.MeasuredBaseDensity[0] : 0;
            tank.MeasureDensLevelH = (tankData.PhysicalDensityMeter != null && tankData.PhysicalDensityMeter.Length !=0) ? tankData.PhysicalDensityMeter[0].LevelH * 10 : 0;
            tank.MeasureDensLevelL = (tankData.PhysicalDensityMeter != null && tankData.PhysicalDensityMeter.Length != 0) ? tankData.PhysicalDensityMeter[0].LevelL * 10 : 0;
            return tank;
        }
    }
}
