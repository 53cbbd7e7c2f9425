/*
 * Converts between a flat list of hose map rows and a nested site map. In the nested form,
 * dispensers are keyed by POS and pump number and hold nozzles keyed by hose number. One converter
 * groups rows into dispensers and the other flattens them back, stamping each row with its
 * dispenser's POS and pump numbers.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class SiteMapProfile : Profile
{
    public SiteMapProfile()
    {
        CreateMap<HoseMaps, HoseMapModel>()
            .ReverseMap()
            .ForMember(m => m.Id, opt => opt.Ignore());

        // ConvertUsing hands the whole conversion to the converter, so no member-by-member mapping
        // applies to these pairs.
        CreateMap<List<HoseMapModel>, SiteMapModel>()
            .ConvertUsing(new SiteMapFromListConverter());
        CreateMap<SiteMapModel, List<HoseMapModel>>()
            .ConvertUsing(new SiteMapToListConverter());
    }
}

public class SiteMapFromListConverter : ITypeConverter<List<HoseMapModel>, SiteMapModel>
{
    public SiteMapModel Convert(List<HoseMapModel> hoseMaps, SiteMapModel siteMap, ResolutionContext context)
    {
        if (siteMap == null)
        {
            siteMap = new SiteMapModel();
        }

        // Any dispensers already on the destination are discarded, so the result reflects only the
        // input list.
        siteMap.Dispensers = new();
        foreach (var hose in hoseMaps)
        {
            // A dispenser is identified by the pair of pump and POS number, so the same pump
            // number under two POS numbers yields two dispensers.
            if (!siteMap.Dispensers.Any(p => p.DispenserId == hose.PumpNumber && p.PosId == hose.PosNumber))
            {
                DispenserModel newDispenser = new DispenserModel();
                newDispenser.PosId = hose.PosNumber;
                newDispenser.DispenserId = hose.PumpNumber;
                newDispenser.Nozzles = new();
                siteMap.Dispensers.Add(newDispenser);
            }

            DispenserModel? dispenser = siteMap.Dispensers
                .Where(p => p.DispenserId == hose.PumpNumber && p.PosId == hose.PosNumber)
                .FirstOrDefault();
            if (dispenser != null)
            {
                // Rows repeating a hose number within one dispenser merge into one nozzle. The
                // later row's fields overwrite the earlier ones, e.g. two rows for POS 1, pump 2,
                // hose 3 leave one nozzle with the second row's tanks.
                if (!dispenser.Nozzles.Any(h => h.HoseNumber == hose.HoseNumber))
                {
                    HoseMapModel newHose = new HoseMapModel();
                    newHose.PosNumber = dispenser.PosId;
                    newHose.PumpNumber = dispenser.DispenserId;
                    newHose.HoseNumber = hose.HoseNumber;
                    dispenser.Nozzles.Add(newHose);
                }

                // Single always finds exactly one nozzle, because the block above adds a nozzle
                // only when none with this hose number exists.
                var h = dispenser.Nozzles.Where(h => h.HoseNumber == hose.HoseNumber).Single();
                h.TankNumber1 = hose.TankNumber1;
                h.TankNumber2 = hose.TankNumber2;
                h.Offset1 = hose.Offset1;
                h.Offset2 = hose.Offset2;
                h.BlendRatio = hose.BlendRatio;
                h.Enabled = hose.Enabled;
                h.PosNumber = dispenser.PosId;
                h.PumpNumber = dispenser.DispenserId;
                h.LineNumber1 = hose.LineNumber1;
                h.LineNumber2 = hose.LineNumber2;
            }
        }
        return siteMap;
    }
}

public class SiteMapToListConverter : ITypeConverter<SiteMapModel, List<HoseMapModel>>
{
    public List<HoseMapModel> Convert(SiteMapModel siteMap, List<HoseMapModel> hoseMaps, ResolutionContext context)
    {
        // Rows are appended to a destination list passed in, unlike the other converter, which
        // replaces dispensers.
        if (hoseMaps == null)
        {
            hoseMaps = new();
        }
        // Null Dispensers, or null Nozzles on a dispenser, contribute no rows.
        if (siteMap.Dispensers == null)
            return hoseMaps;
        foreach (var dispenser in siteMap.Dispensers)
        {
            if (dispenser.Nozzles != null)
            {
                foreach (var nozzle in dispenser.Nozzles)
                {
                    HoseMapModel newHose = new HoseMapModel();
                    newHose = nozzle.Copy();
                    // Each row starts as the nozzle's copy, then takes its dispenser's POS and
                    // pump numbers, so the dispenser's keys win over the nozzle's own.
                    newHose.PosNumber = dispenser.PosId;
                    newHose.PumpNumber = dispenser.DispenserId;
                    hoseMaps.Add(newHose);
                }
            }
        }
        return hoseMaps;
    }
}
