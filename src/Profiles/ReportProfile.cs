/*
 * Registers AutoMapper maps that turn data models into report models, each copying members by
 * matching names except where configured.
 */
using AutoMapper;
using Valdelio.Models;

namespace Valdelio.Profiles
{
    public class ReportProfile : Profile
    {
        public ReportProfile()
        {
            // The whole SettingsModel is used as the source for the report's Settings member, so
            // report code reaches the settings through that one property.
            CreateMap<SettingsModel, CommonReportModel>().ForMember(m => m.Settings, opt =>
            {
                opt.MapFrom(src => src);
            });

            CreateMap<TankAlarmModel, TankAlarmReportModel>();
            CreateMap<DeliveryModel, DeliveryReportModel>();
            CreateMap<LeakageModel, LeakageReportModel>();
            // Both LeakageModel and its grouped form map into the same LeakageReportModel, as the
            // two SldLeakage models do further down.
            CreateMap<LeakageModelGroups, LeakageReportModel>();
            CreateMap<ShiftModel, ShiftReportModel>();
            CreateMap<MeasurementModel, StockReportModel>();
            // One MeasurementModel can feed either a StockReportModel or a GroupStockReportModel.
            CreateMap<MeasurementModel, GroupStockReportModel>();
            CreateMap<SensorAlarmModel, SensorAlarmReportModel>();
            CreateMap<LldAlarmModel, LldAlarmReportModel>();
            CreateMap<LldLeakageModel, LldLeakageReportModel>();
            CreateMap<LldComplianceModel, LldComplianceReportModel>();
            CreateMap<SensorComplianceModel, SensorComplianceReportModel>();
            CreateMap<SldLeakageModel, SldLeakageReportModel>();
            CreateMap<SldLeakageModelGroups, SldLeakageReportModel>();
            CreateMap<TankComplianceModel, TankComplianceReportModel>();
            CreateMap<SensorEodReportModel, SensorsStatusReportModel>();
        }
    }
}
