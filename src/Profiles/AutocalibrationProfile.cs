/*
 * Configures AutoMapper maps that turn calibration and tank records into autocalibration models. A
 * calibration's numeric status becomes a state label through AutocalibrationStateString. Tank
 * settings that are unset or not positive are replaced with TankConstants defaults. The status
 * model can also be mapped to and from the other two autocalibration models.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Profiles;

public class AutocalibrationProfile : Profile
{
    public AutocalibrationProfile()
    {
        CreateMap<Calibrations, AutocalibrationModel>()
            .ForMember(m => m.State, opt => opt.MapFrom(src => AutocalibrationStateString.MapFromCalibration(src)))
            .ReverseMap()
            .ForMember(m => m.Id, opt => opt.Ignore());
        CreateMap<Calibrations, AutocalibrationStatusModel>()
            .ForMember(m => m.State, opt => opt.MapFrom(src => AutocalibrationStateString.MapFromCalibration(src)))
            .ReverseMap()
            .ForMember(m => m.Id, opt => opt.Ignore());
        // Each segment and cycle setting uses the tank's value only when it is above zero; null, 0
        // or negative values take the default, e.g. LowCalibrationSegment 0 gives
        // DEFAULT_LOW_CALIBRATION_SEGMENT while 3 stays 3.
        CreateMap<Tanks, AutocalibrationStatusModel>()
            .ForMember(m => m.NumberOfCalibrationSegments,
                opt => opt.MapFrom(src =>
                    ((src.NumberOfCalibrationSegments ?? 0) > 0) ? src.NumberOfCalibrationSegments : TankConstants.DEFAULT_NUMBER_OF_CALIBRATION_SEGMENTS))
            .ForMember(m => m.LowCalibrationSegment,
                opt => opt.MapFrom(src =>
                    ((src.LowCalibrationSegment ?? 0) > 0) ? src.LowCalibrationSegment : TankConstants.DEFAULT_LOW_CALIBRATION_SEGMENT))
            .ForMember(m => m.HighCalibrationSegment,
                opt => opt.MapFrom(src =>
                    ((src.HighCalibrationSegment ?? 0) > 0) ? src.HighCalibrationSegment : TankConstants.DEFAULT_HIGH_CALIBRATION_SEGMENT))
            .ForMember(m => m.MaxCalibrationCycles,
                opt => opt.MapFrom(src =>
                    ((src.MaxCalibrationCycles ?? 0) > 0) ? src.MaxCalibrationCycles : TankConstants.DEFAULT_MAX_CALIBRATION_CYCLES))
            .ForMember(m => m.RequiredCalibrationCycles,
                opt => opt.MapFrom(src =>
                    ((src.RequiredCalibrationCycles ?? 0) > 0) ? src.RequiredCalibrationCycles : TankConstants.DEFAULT_REQUIRED_CALIBRATION_CYCLES))
            .ForMember(m => m.UseCalibratedStraptable,
                opt => opt.MapFrom(src => src.UseCalibratedStraptable ?? false));
        CreateMap<AutocalibrationModel, AutocalibrationStatusModel>()
            .ReverseMap();
        CreateMap<AutocalibrationStatusModel, AutocalibrationEvaluationModel>()
            .ReverseMap();
    }
}

public class AutocalibrationStateString
{
    /// <summary>
    /// Status 0 gives "STOPPED" if CompletedPercent is above zero and "NOT CALIBRATED" otherwise; 1
    /// gives "IN PROGRESS", 2 gives "STOPPED" and 3 gives "CALIBRATED". Any other status value
    /// falls to the default label "NOT CALIBRATED".
    /// </summary>
    public  static string MapFromCalibration(Calibrations calibration)
    {
        switch (calibration.CalibrationStatus)
        {
            default:
                return "NOT CALIBRATED";
            case 0:
                if (calibration.CompletedPercent > 0)
                    return "STOPPED";
                return "NOT CALIBRATED";
            case 1:
                return "IN PROGRESS";
            case 2:
                return "STOPPED";
            case 3:
                return "CALIBRATED";
        }
    }
}
