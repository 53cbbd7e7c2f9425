/*
 * Converts a tank shift report into the shift model, filling a start snapshot and an end snapshot
 * by the same rules and then the shift delivery volume. Times are divided by 1000 and levels are
 * multiplied by 10. The model's product volumes include the water volume.
 */
using Valdelio.AtgNotification;
using Valdelio.Models;
using System;
using AutoMapper;

namespace Valdelio.Profiles
{
    public class ShiftDataTypeConverter : ITypeConverter<sTankShiftReport, ShiftModel>
    {
        public ShiftModel Convert(sTankShiftReport shiftData, ShiftModel shift, ResolutionContext context)
        {
            if (shift == null)
            {
                shift = new ShiftModel();
            }

            shift.TankNumber = shiftData.TankId;

            shift.InitialTime = shiftData.StartTimeDate.User / 1000;
            shift.InitialProductLevel = shiftData.StartProductLevel * 10;
            // Example: a start product volume of 1000 and a water volume of 20 give an
            // InitialProductVolume of 1020; the compensated value adds the same water to the net
            // volume.
            shift.InitialProductVolume = shiftData.StartProductVolume + shiftData.StartWaterVolume;
            shift.InitialProductVolumeComp = shiftData.StartNetProductVolume + shiftData.StartWaterVolume;
            // Water level scales like product level, so 35 becomes 350.
            shift.InitialWaterLevel = shiftData.StartWaterLevel * 10;
            shift.InitialWaterVolume = shiftData.StartWaterVolume;
            shift.InitialTemperature = shiftData.StartAverageTemperature;

            shift.InitialProductWeight = shiftData.StartProductWeight;
            shift.InitialUllage = shiftData.StartUllage;

            shift.FinalTime = shiftData.EndTimeDate.User / 1000;
            shift.FinalProductLevel = shiftData.EndProductLevel * 10;
            shift.FinalProductVolume = shiftData.EndProductVolume + shiftData.EndWaterVolume;
            shift.FinalProductVolumeComp = shiftData.EndNetProductVolume + shiftData.EndWaterVolume;
            shift.FinalWaterLevel = shiftData.EndWaterLevel * 10;
            shift.FinalWaterVolume = shiftData.EndWaterVolume;
            shift.FinalTemperature = shiftData.EndAverageTemperature;

            shift.FinalProductWeight = shiftData.EndProductWeight;
            shift.FinalUllage = shiftData.EndUllage;

            // Both delivery fields take ShiftDeliveryProductVolume, and no water volume is added
            // here.
            shift.FinalDeliveryVolume = shiftData.ShiftDeliveryProductVolume;
            shift.FinalDeliveryVolumeComp = shiftData.ShiftDeliveryProductVolume;

			return shift;
        }
    }

}
