/*
 * Registers AutoMapper maps that turn hourly and daily reconciliation records into view models
 * with derived loss and variance figures, and map them back without touching Id.
 * PetroleumReconciliationConverter folds a list of daily models into one period summary. It zeroes
 * the totals, takes the tank and dates from the two ends of the list, and sums the daily
 * quantities. It then recomputes the derived volumes and percentages from those sums.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;
using System.Collections.Generic;

namespace Valdelio.Profiles
{
    /// <summary>
    /// Profile to use with Automapper 
    /// Convert Reconciliation data in the desired level
    /// </summary>
    public class ReconciliationProfile : Profile
    {
        public ReconciliationProfile()
        {
            // Missing values count as zero. LossRateVolume scales the unaccounted variance to 3600
            // units of Duration, so a variance of 10 over a Duration of 1800 gives 20. A zero or
            // missing Duration gives 0 instead of dividing by zero. Mapping back leaves the
            // entity's Id alone.
            this.CreateMap<HourlyReconciliations, HourlyReconciliationModel>()
                .ForMember(m => m.LossRateVolume, opt => opt.MapFrom(src => (src.Duration ?? 0) > 0 ? 3600.0 * (src.UnaccountedVariance ?? 0) / (src.Duration ?? 0) : 0))
                .ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());

            // Every derived field treats a null input as 0. For example, opening 1000, closing
            // 800, deliveries 500, sale 690 and bookstock 510 give tank depletion 700, operating
            // variance -10, deliveries variance -10 and accounting variance -20, which is about
            // -2.9 percent of sale. The percentages stay 0 when sale is not positive.
            this.CreateMap<DailyReconciliations, DailyReconciliationModel>()
                .ForMember(m => m.DeliveriesVarVolume, opt => opt.MapFrom(src => (src.Deliveries ?? 0) - (src.Bookstock ?? 0)))
                .ForMember(m => m.TankDepletionVolume, opt => opt.MapFrom(src => (src.OpeningProductStock ?? 0) - (src.ClosingProductStock ?? 0) + (src.Deliveries ?? 0)))
                .ForMember(m => m.OperatingVarVolume, opt => opt.MapFrom(src => (src.Sale ?? 0) - ((src.OpeningProductStock ?? 0) - (src.ClosingProductStock ?? 0) + (src.Deliveries ?? 0))))
                .ForMember(m => m.PumpCalibVolume, opt => opt.MapFrom(src => (src.Sale ?? 0) - (src.SaleCompensated ?? 0)))
                .ForMember(m => m.AccountingVarVolume, opt => opt.MapFrom(src => (src.Sale ?? 0) - ((src.OpeningProductStock ?? 0) - (src.ClosingProductStock ?? 0) + (src.Deliveries ?? 0)) + ((src.Deliveries ?? 0) - (src.Bookstock ?? 0))))
                .ForMember(m => m.AccountingVarPerc, opt => opt.MapFrom(src => (src.Sale ?? 0) > 0 ? 100 * ((src.Sale ?? 0) - ((src.OpeningProductStock ?? 0) - (src.ClosingProductStock ?? 0) + (src.Deliveries ?? 0)) + ((src.Deliveries ?? 0) - (src.Bookstock ?? 0))) / (src.Sale ?? 0) : 0))
                .ForMember(m => m.DeliveriesVarPerc, opt => opt.MapFrom(src => (src.Sale ?? 0) > 0 ? 100 * ((src.Deliveries ?? 0) - (src.Bookstock ?? 0)) / (src.Sale ?? 0) : 0))
                .ForMember(m => m.OperatingVarPerc, opt => opt.MapFrom(src => (src.Sale ?? 0) > 0 ? 100 * ((src.Sale ?? 0) - ((src.OpeningProductStock ?? 0) - (src.ClosingProductStock ?? 0) + (src.Deliveries ?? 0))) / (src.Sale ?? 0) : 0))
                .ForMember(m => m.UnaccountedVarPerc, opt => opt.MapFrom(src => (src.Sale ?? 0) > 0 ? 100 * (src.Unaccounted ?? 0) / (src.Sale ?? 0) : 0))
                .ReverseMap()
                .ForMember(m => m.Id, opt => opt.Ignore());


            // The converter below builds the summary, so period percentages come from summed
            // totals rather than from adding up daily percentages.
            this.CreateMap<List<DailyReconciliationModel>, PetroleumReconciliationModel>().ConvertUsing(new PetroleumReconciliationConverter());

        }
    }

    /// <summary>
    /// Convert a list of sDailyReconciliation.data daily data
    /// into a full petroleum reconciliation data for
    /// the user to be used in view.
    /// </summary>
    public class PetroleumReconciliationConverter : ITypeConverter<List<DailyReconciliationModel>, PetroleumReconciliationModel>
    {
        public PetroleumReconciliationModel Convert(List<DailyReconciliationModel> dailyList, PetroleumReconciliationModel petroleum, ResolutionContext context)
        {
            // When AutoMapper supplies an existing destination it is reused, so every total is
            // zeroed before the += loop; without that reset, earlier values would be added in.
            if (petroleum == null) petroleum = new PetroleumReconciliationModel();

            // Getting sums into the correspondent consolidated variables
            petroleum.Sale = 0;
            petroleum.SaleCompensated = 0;
            petroleum.Temperature = 0;
            petroleum.Evaporation = 0;
            petroleum.Water = 0;
            petroleum.Deliveries = 0;
            petroleum.Bookstock = 0;
            petroleum.TestVend = 0;
            petroleum.Theft = 0;
            petroleum.Unaccounted = 0;
            petroleum.AccountingVarVolume = 0;
            petroleum.DeliveriesVarVolume = 0;
            petroleum.TankDepletionVolume = 0;
            petroleum.OperatingVarVolume = 0;
            petroleum.PumpCalibVolume = 0;
            petroleum.AccountingVarPerc = 0;
            petroleum.DeliveriesVarPerc = 0;
            petroleum.OperatingVarPerc = 0;
            petroleum.UnaccountedVarPerc = 0;

            // An empty list returns all-zero totals and leaves the tank and dates as they were; a
            // null list throws here.
            if (dailyList.Count == 0) return petroleum;

            // The list must be ordered newest first: element 0 gives the tank and the closing
            // time, and the last element gives the opening time. Only the first entry's tank
            // number is used.
            petroleum.TankNumber = dailyList[0].TankNumber;
            petroleum.InitialDate = dailyList[dailyList.Count - 1].OpenTime;
            petroleum.FinalDate = dailyList[0].CloseTime;
            // Counts days inclusively: a span of 172800 between the dates gives (172800 + 86400) /
            // 86400 = 3.
            petroleum.DaysNumber = (petroleum.FinalDate - petroleum.InitialDate + 86400) / 86400;

            foreach (var data in dailyList)
            {
                petroleum.Sale += data.Sale;
                petroleum.SaleCompensated += data.SaleCompensated;
                petroleum.Temperature += data.Temperature;
                petroleum.Evaporation += data.Evaporation;
                petroleum.Water += data.Water;
                petroleum.Deliveries += data.Deliveries;
                petroleum.Bookstock += data.Bookstock;
                petroleum.TestVend += data.TestVend;
                petroleum.Theft += data.Theft;
                petroleum.Unaccounted += data.Unaccounted;
            }


            // Second Level Calculated Variables

            petroleum.DeliveriesVarVolume = petroleum.Deliveries - petroleum.Bookstock;
            // Depletion uses the oldest day's opening stock and the newest day's closing stock, so
            // stock changes between days count once instead of summing each day's depletion.
            petroleum.TankDepletionVolume = dailyList[dailyList.Count - 1].OpeningProductStock
                - dailyList[0].ClosingProductStock + petroleum.Deliveries;
            petroleum.OperatingVarVolume = petroleum.Sale - petroleum.TankDepletionVolume;
            petroleum.PumpCalibVolume = petroleum.Sale - petroleum.SaleCompensated;
            // This matches the daily formula: sale minus depletion, plus deliveries minus
            // bookstock.
            petroleum.AccountingVarVolume = petroleum.OperatingVarVolume + petroleum.DeliveriesVarVolume;

            // With no positive sale, the percentages keep the zero set by the reset.
            if (petroleum.Sale > 0)
            {
                petroleum.AccountingVarPerc = 100*petroleum.AccountingVarVolume / petroleum.Sale;
                petroleum.DeliveriesVarPerc = 100*petroleum.DeliveriesVarVolume / petroleum.Sale;
                petroleum.OperatingVarPerc = 100*petroleum.OperatingVarVolume / petroleum.Sale;
                petroleum.UnaccountedVarPerc = 100*petroleum.Unaccounted / petroleum.Sale;
            }

            return petroleum;
        }
    }
}
