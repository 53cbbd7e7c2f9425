/*
 * Converts a tank delivery record into a DeliveryModel, either filling the destination the caller
 * passes in or a new one. Start and end readings come from the record's totals and from its first
 * Tank entry. Levels are multiplied by ten and timestamps are divided by 1000. The delivery status
 * decides the final time, the Aborted flag and the IDLE or PROGRESS state. Bookstock fields then
 * get fallbacks for a temperature at or below -100 and for a near-zero bookstock.
 */
using Valdelio.AtgNotification;
using AutoMapper;
using System;
using Valdelio.Models;

namespace Valdelio.Profiles
{
  public class DeliveryDataTypeConverter : ITypeConverter<sTankDelivery, DeliveryModel>
  {
    public DeliveryModel Convert(sTankDelivery deliveryData, DeliveryModel delivery, ResolutionContext context)
    {
      if (delivery==null) delivery = new DeliveryModel();
      delivery.InitialTime = deliveryData.StartTimeDate.User/1000;
      // Only Tank[0] supplies start and end levels, so an empty Tank collection fails here. A
      // level of 152.3 is stored as 1523.
      delivery.InitialProductLevel = deliveryData.Tank[0].StartProductLevel * 10;
      // Gross volume includes water: a product volume of 5000 plus a water volume of 20 gives
      // 5020. The Comp variant adds the same water to the net product volume.
      delivery.InitialProductVolume = deliveryData.StartProductVolume + deliveryData.StartWaterVolume;
      delivery.InitialProductVolumeComp = deliveryData.StartNetProductVolume + deliveryData.StartWaterVolume;
      delivery.InitialWaterLevel = deliveryData.Tank[0].StartWaterLevel * 10;
      delivery.InitialWaterVolume = deliveryData.StartWaterVolume;
      delivery.InitialTemperature = deliveryData.WeightedStartAverageTemperature;
      delivery.InitialTankStatus = 0;
      // Final time stays 0 until the status is DVS_STABLE. The final levels and volumes below are
      // copied whatever the status.
      delivery.FinalTime = deliveryData.Status==eDeliveryStatus.DVS_STABLE ? deliveryData.EndTimeDate.User/1000 : 0;
      delivery.FinalProductLevel = deliveryData.Tank[0].StableEndProductLevel * 10;
      delivery.FinalProductVolume = deliveryData.EndProductVolume + deliveryData.EndWaterVolume;
      delivery.FinalProductVolumeComp = deliveryData.EndNetProductVolume + deliveryData.EndWaterVolume;
      delivery.FinalWaterLevel = deliveryData.Tank[0].StableEndWaterLevel * 10;
      delivery.FinalWaterVolume = deliveryData.EndWaterVolume;
      delivery.FinalTemperature = deliveryData.WeightedEndAverageTemperature;
      delivery.FinalTankStatus = 0;
      delivery.FinalDeliveredVolume = deliveryData.ProductVolume;
      // Aborted covers DVS_STABLE_TOO_SMALL and a raw status of 0.
      delivery.Aborted = deliveryData.Status==eDeliveryStatus.DVS_STABLE_TOO_SMALL || (int)deliveryData.Status==0;
      // Both stable statuses give IDLE, and any other status, including 0, gives PROGRESS.
      // MeasurementToDeliveryConverter tests this string.
      delivery.State = (deliveryData.Status==eDeliveryStatus.DVS_STABLE || deliveryData.Status==eDeliveryStatus.DVS_STABLE_TOO_SMALL) ? "IDLE" : "PROGRESS";
      delivery.DeliveryVolume = deliveryData.ProductVolume;
      delivery.DeliveryNetVolume = deliveryData.NetProductVolume;
      delivery.DeliveryDensity = deliveryData.DeliveryProductDensityForCalculation;
      delivery.DeliveryWeight = deliveryData.ProductWeight;
      delivery.DeliveryTemperature = deliveryData.WeightedAverageTemperature;
      delivery.BookstockVolume = deliveryData.Bookstock;
      delivery.BookstockVolumeComp = deliveryData.BookstockNetVolume;
      delivery.BookstockTemperature = deliveryData.BookstockTemperature;
      // For a temperature at or below -100, the density temperature is used instead, and the gross
      // bookstock stands in for the compensated volume.
      if (deliveryData.BookstockTemperature <= -100)
      {
        delivery.BookstockTemperature = deliveryData.BookstockDensityTemperature;
        delivery.BookstockVolumeComp = deliveryData.Bookstock;
      }
      // This runs after the previous check, so a bookstock below 0.00001 (negative included)
      // overrides it and zeroes temperature and compensated volume. BookstockVolume keeps the raw
      // value.
      if (deliveryData.Bookstock < 0.00001)
      {
        delivery.BookstockTemperature = 0;
        delivery.BookstockVolumeComp = 0;
      }
      delivery.BookstockDensity = deliveryData.BookstockDensity;
      delivery.BookstockDensityTemp = deliveryData.BookstockDensityTemperature;
      return delivery;
    }
  }
}
