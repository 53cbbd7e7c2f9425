/*
 * Custom AutoMapper converters. Two of them turn a recirculation sensor list into a sorted address
 * list and back. A third folds one tank's measurement into a group inventory. Each call of that
 * third converter adds one tank into the group passed in, so reusing the same group sums several
 * tanks.
 */
using AutoMapper;
using Valdelio.Models;
using Valdelio.Dbsch;

namespace Valdelio.Profiles
{
    #region To simplfy mapping
    public class TankRecirculationSensorsToLongConverter : ITypeConverter<List<RecirculationSensors>, List<long>>
    {
        /// <summary>
        /// Null lists count as empty and a null address becomes 0. Addresses are appended to any
        /// existing destination entries, and the combined list is sorted ascending.
        /// </summary>
        public List<long> Convert(List<RecirculationSensors> dbSensors, List<long> sensors, ResolutionContext context)
        {
            if (dbSensors == null)
                dbSensors = new List<RecirculationSensors>();

            if (sensors == null)
                sensors = new List<long>();

            foreach (RecirculationSensors sensor in dbSensors)
                sensors.Add(sensor.RecirculationSensorsAddress.GetValueOrDefault());

            sensors.Sort();

            return sensors;
        }
    }

    public class TankLongToRecirculationSensorsConverter : ITypeConverter<List<long>, List<RecirculationSensors>>
    {
        public List<RecirculationSensors> Convert(List<long> sensors, List<RecirculationSensors> dbSensors, ResolutionContext context)
        {
            if (sensors == null)
                sensors = new List<long>();

            if (dbSensors == null)
                dbSensors = new List<RecirculationSensors>();

            // Clearing first makes the result hold only the given addresses. Each address gets a
            // new entity whose other fields keep their defaults.
            dbSensors.Clear();

            foreach (long address in sensors)
            {
                RecirculationSensors sensor = new RecirculationSensors();

                sensor.RecirculationSensorsAddress = address;
                dbSensors.Add(sensor);
            }

            // The ordered copy is returned, not the dbSensors instance itself.
            List<RecirculationSensors> list = dbSensors.OrderBy(o => o.RecirculationSensorsAddress).ToList();

            return list;
        }
    }

    public class TankGroupMeasurementConverter : ITypeConverter<MeasurementModel, TankGroupInventoryModel>
    {
        public TankGroupInventoryModel Convert(MeasurementModel tankData, TankGroupInventoryModel groupData, ResolutionContext context)
        {
            if (groupData == null)
                groupData = new TankGroupInventoryModel();

            // The group keeps the latest MeasuredOn among the tanks added to it.
            if (tankData.MeasuredOn > groupData.Measurement.MeasuredOn)
                groupData.Measurement.MeasuredOn = tankData.MeasuredOn;

            // Temperature is volume-weighted across tanks. A group holding 100 at 20 plus a tank
            // with 50 at 26 gives v = 2000 + 1300 = 3300 and volume 150, so the temperature is 22.
            var v = tankData.ProductVolume * tankData.Temperature;

            v += groupData.Measurement.Temperature * groupData.Measurement.ProductVolume;
            groupData.Measurement.ProductVolume += tankData.ProductVolume;
            groupData.Measurement.ProductVolumeComp += tankData.ProductVolumeComp;

            // A zero or negative total volume sets the temperature to 0 instead of dividing by it.
            if (groupData.Measurement.ProductVolume > 0)
                groupData.Measurement.Temperature = v / groupData.Measurement.ProductVolume;
            else
                groupData.Measurement.Temperature = 0;

            // Ullage, water volume and weight are plain sums over the tanks.
            groupData.Measurement.Ullage += tankData.Ullage;
            groupData.Measurement.WaterVolume += tankData.WaterVolume;
            groupData.Measurement.Weight += tankData.Weight;

            return groupData;
        }
    }
    #endregion To simplfy mapping
}
