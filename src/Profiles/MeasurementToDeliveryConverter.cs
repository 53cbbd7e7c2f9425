/*
 * Refreshes an existing DeliveryModel from the latest measurement, storing it as the delivery's
 * previous reading. A delivery that is not IDLE is aborted and set to IDLE when the tank status
 * bit with value 4 is clear. Otherwise, while the delivery is still running, the delivered volume
 * is kept as the current volume minus the initial volume, floored at zero.
 */
using Valdelio.AtgNotification;
using AutoMapper;
using System;
using Valdelio.Models;

namespace Valdelio.Profiles
{
  public class MeasurementToDeliveryConverter : ITypeConverter<MeasurementModel, DeliveryModel>
  {
    public DeliveryModel Convert(MeasurementModel measurement, DeliveryModel delivery, ResolutionContext context)
    {
      if (delivery==null) delivery = new DeliveryModel();
      delivery.PrevTime = measurement.MeasuredOn;
      delivery.PrevProductLevel = measurement.ProductLevel;
      delivery.PrevProductVolume = measurement.ProductVolume;
      delivery.PrevProductVolumeComp = measurement.ProductVolumeComp;
      delivery.PrevWaterLevel = measurement.WaterLevel;
      delivery.PrevWaterVolume = measurement.WaterVolume;
      delivery.PrevTemperature = measurement.Temperature;
      // Aborting also zeroes the delivered volume, and the IDLE state makes the next block skip
      // it.
      if (delivery.State != "IDLE" && ((measurement.AtgTankStatus & 4u)==0))
      {
        delivery.Aborted = true;
        delivery.State = "IDLE";
        delivery.FinalDeliveredVolume = 0;
      }
      if (delivery.State != "IDLE")
      {
        // With an initial volume of 5000 and a latest volume of 7200 this gives 2200. A latest
        // volume below the initial one is clamped to 0.
        delivery.FinalDeliveredVolume = delivery.PrevProductVolume - delivery.InitialProductVolume;
        delivery.FinalDeliveredVolume = delivery.FinalDeliveredVolume>0 ? delivery.FinalDeliveredVolume : 0;
      }
      return delivery;
    }
  }
}
