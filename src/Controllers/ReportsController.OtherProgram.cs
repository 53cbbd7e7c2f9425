// Members of ReportsController.cs that read tables, columns or types of another program; moved here unchanged
// and left out of the build (see Valdelio.csproj).
namespace Valdelio.Controllers
{
    using AutoMapper;
    using Valdelio.Dbsch;
    using Valdelio.Helpers;
    using Valdelio.Models;
    using Valdelio.Repositories;
    using Valdelio.Services;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.EntityFrameworkCore;
    using Scriban;
    using System.Collections;
    using System.Data;
    using System.Dynamic;

    public partial class ReportsController : ControllerBase
    {
        /// <summary>
        /// Lists one tank's measurements between the converted FromDay and ToDay, both ends
        /// included. The All flag is not looked at, so the tank number from the filter is always
        /// applied. No order is requested, so rows come in whatever order the database returns
        /// them.
        /// </summary>
        [HttpPost("report_history")]
        public async Task<ActionResult<IEnumerable<MeasurementModel>>> ReportHistory(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            List<Measurements> measurementsList = await _context.Measurements.AsNoTracking().Where(m => m.Timestamp >= Filter.FromDay && m.Timestamp <= Filter.ToDay && m.TankNumber == (long)reportFilters.Number).ToListAsync();

            List<MeasurementModel> measurementRes = _mapper.Map<List<MeasurementModel>>(measurementsList);

            return measurementRes;
        }

        /// <summary>
        /// Totals measured volume per product across the tank groups in the time range, returning
        /// one entry per FuelType with its name and summed Volume. For example, two measurements of
        /// fuel 3 with volumes 100 and 250, one in group 1 and one in group 2, give a single entry
        /// of 350, because entries are shared across groups.
        /// </summary>
        [HttpPost("report_product_volume")]
        public async Task<ActionResult<IEnumerable<object>>> ReportProductVolume(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<Measurements> measurementsQuery = _context.Measurements.AsNoTracking().Where(a => a.Timestamp >= Filter.FromDay && a.Timestamp <= Filter.ToDay);
            List<Measurements> measurementsList = await measurementsQuery.OrderByDescending(r => r.Timestamp).ToListAsync();

            // Groups are read synchronously and in the order the database yields them. That order
            // decides which measurement is counted first for each product.
            List<TankModelGroups> tankGroups = _mapper.Map<List<TanksGroups>, List<TankModelGroups>>(_context.TanksGroups.AsNoTracking().ToList());

            List<TanksGroupProductModel> tankGroupWithVolumes = new();

            foreach (TankModelGroups tankGroup in tankGroups)
            {
                // A measurement counts only when its TankType equals a group id. One whose
                // TankType matches no group is never added, and each group visit rescans the whole
                // measurement list.
                foreach (Measurements measurement in measurementsList.Where(d => d.TankType == tankGroup.Id))
                {
                    // The product lookup spans every group seen so far, so an entry's Name comes
                    // from the first measurement counted for that FuelType.
                    if (tankGroupWithVolumes.Any(d => d.Product_Id == measurement.FuelType))
                    {
                        TanksGroupProductModel tankGroupProductModel = tankGroupWithVolumes.FirstOrDefault(d => d.Product_Id == measurement.FuelType);
                        tankGroupProductModel.TotalVolume += measurement.Volume;
                    }
                    else
                    {
                        TanksGroupProductModel measurementModel = new()
                        {
                            Product_Id = measurement.FuelType,
                            Name = measurement.FuelName,
                            TotalVolume = measurement.Volume,
                        };

                        tankGroupWithVolumes.Add(measurementModel);
                    }
                }
            }

            return tankGroupWithVolumes;
        }

        /// <summary>
        /// Returns tank alarms that start inside the range, newest end time first. Priority and All
        /// combine in four cases: priority plus tank, tank alone, priority alone across all tanks,
        /// and, with All set and no priority, only the time range.
        /// </summary>
        [HttpPost("report_alarms")]
        public async Task<ActionResult<IEnumerable<TankAlarmModel>>> ReportAlarms(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<Alarms> alarmsQuery = _context.Alarms.AsNoTracking().Where(a => a.StartTime >= Filter.FromDay && a.StartTime <= Filter.ToDay);

            if (reportFilters.AlarmPriority.HasValue && !reportFilters.All)
            {
                alarmsQuery = alarmsQuery.Where(a => a.Priority == reportFilters.AlarmPriority && a.TankNumber == (long)reportFilters.Number);
            }
            else if (!reportFilters.AlarmPriority.HasValue && !reportFilters.All)
            {
                alarmsQuery = alarmsQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }
            else if (reportFilters.AlarmPriority.HasValue && reportFilters.All)
            {
                alarmsQuery = alarmsQuery.Where(a => a.Priority == reportFilters.AlarmPriority);
            }

            List<Alarms> alarmsList = await alarmsQuery.OrderByDescending(r => r.EndTime).ToListAsync();

            // Entities are mapped to AlarmModel first and that list then to TankAlarmModel, so
            // both mapping profiles take part in the result.
            List<TankAlarmModel> alarmsRes = _mapper.Map<List<AlarmModel>, List<TankAlarmModel>>(_mapper.Map<List<Alarms>, List<AlarmModel>>(alarmsList));

            return alarmsRes;
        }

        /// <summary>
        /// Returns sensor alarm history in the range, newest end first. Each filter set in the
        /// request narrows the query further and also pins the tank number. With All set, only the
        /// time range is applied.
        /// </summary>
        [HttpPost("report_sensor_alarms")]
        public async Task<ActionResult<IEnumerable<SensorAlarmHistoryModel>>> ReportSensorAlarms(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<SensorAlarmHistory> alarmsQuery = _context.SensorAlarmHistory.AsNoTracking().Where(a => a.Timestamp >= Filter.FromDay && a.Timestamp <= Filter.ToDay);

            if (reportFilters.AlarmPriority.HasValue && !reportFilters.All)
            {
                alarmsQuery = alarmsQuery.Where(a => a.AlarmPriority == reportFilters.AlarmPriority && a.TankNumber == (long)reportFilters.Number);
            }

            if (reportFilters.vlis_event.HasValue && !reportFilters.All)
            {
                alarmsQuery = alarmsQuery.Where(a => a.VlisEvent == reportFilters.vlis_event && a.TankNumber == (long)reportFilters.Number);
            }

            if (reportFilters.SensorType.HasValue && !reportFilters.All)
            {
                alarmsQuery = alarmsQuery.Where(a => a.SensorType == reportFilters.SensorType && a.TankNumber == (long)reportFilters.Number);

                // Position and index are looked at only when a sensor type is given; either one
                // alone is enough to start the field lookup.
                if (reportFilters.SensorPosition.HasValue || reportFilters.SensorIndex.HasValue)
                {
                    List<int> indexes = new();

                    // The lookup walks the fields of every tank, not only the filtered one, and
                    // keeps field numbers that match the position or index and have the same type.
                    // If none match, the list is empty and no alarm passes.
                    foreach (Tanks tank in _context.Tanks)
                    {
                        foreach (Fields field in tank.Fields)
                        {
                            if ((field.Number == reportFilters.SensorPosition || field.Number == reportFilters.SensorIndex) && field.Type == reportFilters.SensorType)
                            {
                                indexes.Add(field.Number);
                            }
                        }
                    }


                    // An alarm with no SensorIndex is compared as index 0, so it passes only when
                    // a matching field has number 0.
                    alarmsQuery = alarmsQuery.Where(a => indexes.Contains(a.SensorIndex.HasValue ? a.SensorIndex.Value : 0));
                }
            }

            List<SensorAlarmHistory> alarmsList = await alarmsQuery.OrderByDescending(r => r.EndTime).ToListAsync();

            List<SensorAlarmHistoryModel> alarmsRes = _mapper.Map<List<SensorAlarmHistory>, List<SensorAlarmHistoryModel>>(alarmsList);

            return alarmsRes;
        }

        /// <summary>
        /// Returns deliveries whose pump run lies wholly within the range: start on or after
        /// FromDay and stop on or before ToDay. One that begins before the range or ends after it
        /// is left out. Results are ordered newest pump start first.
        /// </summary>
        [HttpPost("report_deliveries")]
        public async Task<ActionResult<IEnumerable<Deliveries>>> ReportDeliveries(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<Deliveries> deliveriesQuery = _context.Deliveries.AsNoTracking().Where(a => a.DeliveryPumpStart >= Filter.FromDay && a.DeliveryPumpStop <= Filter.ToDay);

            if (!reportFilters.All)
            {
                deliveriesQuery = deliveriesQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            List<Deliveries> deliveriesList = await deliveriesQuery.OrderByDescending(r => r.DeliveryPumpStart).ToListAsync();

            return deliveriesList;
        }

        /// <summary>
        /// Returns tank leak results in the range, grouped by identical Timestamp so the results of
        /// one run come back together.
        /// </summary>
        [HttpPost("report_leakages")]
        public async Task<ActionResult<IEnumerable<LeakageModelGroups>>> ReportLeakages(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<Leakages> leakagesQuery = _context.Leakages.AsNoTracking().Where(l => l.Timestamp >= Filter.FromDay && l.Timestamp <= Filter.ToDay);

            if (!reportFilters.All)
            {
                leakagesQuery = leakagesQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            List<Leakages> leakagesList = await leakagesQuery.OrderByDescending(r => r.Timestamp).ToListAsync();

            List<LeakageModel> leakageModels = _mapper.Map<List<Leakages>, List<LeakageModel>>(leakagesList);

            List<LeakageModelGroups> leakageModelGroups = new();

            // Rows arrive newest first, so groups keep that order and each group holds its rows in
            // query order. For example, timestamps 1000, 1000 and 900 give two groups: 1000 with
            // two leakages, then 900 with one.
            foreach (LeakageModel leakage in leakageModels)
            {
                if (!leakageModelGroups.Any(b => b.Timestamp == leakage.Timestamp))
                {
                    List<LeakageModel> leaks = new()
                    {
                        leakage
                    };

                    leakageModelGroups.Add(new LeakageModelGroups()
                    {
                        Timestamp = leakage.Timestamp,
                        Leakages = leaks
                    });

                }
                else
                {
                    leakageModelGroups.FirstOrDefault(b => b.Timestamp == leakage.Timestamp).Leakages.Add(leakage);
                }
            }

            return leakageModelGroups;
        }

        /// <summary>
        /// Returns statistical leak results whose StartTime falls in the range, for one tank unless
        /// All is set, mapped to models newest first.
        /// </summary>
        [HttpPost("report_sld_leakages")]
        public async Task<ActionResult<IEnumerable<SldLeakageModel>>> SldReportLeakages(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<SldLeakages> leakagesQuery = _context.SldLeakages.AsNoTracking().Where(l => l.StartTime >= Filter.FromDay && l.StartTime <= Filter.ToDay);

            if (!reportFilters.All)
            {
                leakagesQuery = leakagesQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            List<SldLeakages> leakagesList = await leakagesQuery.OrderByDescending(r => r.StartTime).ToListAsync();

            List<SldLeakageModel> leakageModels = _mapper.Map<List<SldLeakages>, List<SldLeakageModel>>(leakagesList);

            return leakageModels;
        }

        /// <summary>
        /// Returns sales that start on or after FromDay and end on or before ToDay, so a sale that
        /// runs across either bound is left out. Results are newest start first.
        /// </summary>
        [HttpPost("report_sales")]
        public async Task<ActionResult<IEnumerable<SaleModel>>> ReportSales(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<Sales> salesQuery = _context.Sales.AsNoTracking().Where(a => a.StartTime >= Filter.FromDay && a.EndTime <= Filter.ToDay);

            if (!reportFilters.All)
            {
                salesQuery = salesQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            List<Sales> salesList = await salesQuery.OrderByDescending(r => r.StartTime).ToListAsync();

            List<SaleModel> salesModelList = _mapper.Map<List<Sales>, List<SaleModel>>(salesList);

            // Every returned sale has sales_class set to 0, whatever the mapping put there.
            foreach (SaleModel sale in salesModelList)
            {
                sale.sales_class = 0;
            }

            return salesModelList;
        }

        /// <summary>
        /// Shifts are picked by EndTime, not StartTime, so a shift that closed inside the range is
        /// listed even when it opened before the range.
        /// </summary>
        [HttpPost("report_shifts")]
        public async Task<ActionResult<IEnumerable<Shifts>>> ReportShifts(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<Shifts> shiftsQuery = _context.Shifts.AsNoTracking().Where(a => a.EndTime >= Filter.FromDay && a.EndTime <= Filter.ToDay);

            if (!reportFilters.All)
            {
                shiftsQuery = shiftsQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            List<Shifts> shiftsList = await shiftsQuery.OrderByDescending(r => r.EndTime).ToListAsync();

            return shiftsList;
        }

        /// <summary>
        /// Returns line leak test rows as stored entities, without mapping, for one tank unless All
        /// is set.
        /// </summary>
        [HttpPost("report_lld_leakages")]
        public async Task<ActionResult<IEnumerable<LldLeakages>>> ReportLldLeakages(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<LldLeakages> LldAlarmsQuery = _context.LldLeakages.AsNoTracking().Where(a => a.StartTime >= Filter.FromDay && a.StartTime <= Filter.ToDay);

            if (!reportFilters.All)
            {
                LldAlarmsQuery = LldAlarmsQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            List<LldLeakages> lldAlarmsList = await LldAlarmsQuery.OrderByDescending(r => r.StartTime).ToListAsync();

            return lldAlarmsList;
        }

        /// <summary>
        /// Uses the same selection as the line leak report, but maps the rows to LldAlarmModel.
        /// </summary>
        [HttpPost("report_lld_alarms")]
        public async Task<ActionResult<IEnumerable<LldAlarmModel>>> ReportLldAlarms(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<LldAlarms> LldAlarmsQuery = _context.LldAlarms.AsNoTracking().Where(a => a.StartTime >= Filter.FromDay && a.StartTime <= Filter.ToDay);

            if (!reportFilters.All)
            {
                LldAlarmsQuery = LldAlarmsQuery.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            List<LldAlarms> lldAlarmsList = await LldAlarmsQuery.OrderByDescending(r => r.StartTime).ToListAsync();

            List<LldAlarmModel> lldAlarmModels = _mapper.Map<List<LldAlarms>, List<LldAlarmModel>>(lldAlarmsList);

            return lldAlarmModels;
        }

        /// <summary>
        /// The line and sensor compliance reports ignore All and Number: every row starting inside
        /// the range is returned, newest first.
        /// </summary>
        [HttpPost("report_lld_compliance")]
        public async Task<ActionResult<IEnumerable<LldComplianceModel>>> ReportLldCompliance(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            List<LldCompliances> lldCompliancesList = await _context.LldCompliances.AsNoTracking().Where(a => a.StartTime >= Filter.FromDay && a.StartTime <= Filter.ToDay).OrderByDescending(r => r.StartTime).ToListAsync();

            List<LldComplianceModel> reconciliationModels = _mapper.Map<List<LldCompliances>, List<LldComplianceModel>>(lldCompliancesList);

            return reconciliationModels;
        }

        /// <summary>
        /// Uses the same range-only selection as the line compliance report, mapped to
        /// SensorComplianceModel.
        /// </summary>
        [HttpPost("report_sensor_compliance")]
        public async Task<ActionResult<IEnumerable<SensorComplianceModel>>> ReportSensorCompliance(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            List<SensorCompliances> sensorCompliancesList = await _context.SensorCompliances.AsNoTracking().Where(a => a.StartTime >= Filter.FromDay && a.StartTime <= Filter.ToDay).OrderByDescending(r => r.StartTime).ToListAsync();

            List<SensorComplianceModel> sensorCompliancesModels = _mapper.Map<List<SensorCompliances>, List<SensorComplianceModel>>(sensorCompliancesList);

            return sensorCompliancesModels;
        }

        /// <summary>
        /// Unlike the line and sensor compliance reports, tank compliance honours All and Number,
        /// narrowing the rows to one tank unless All is set.
        /// </summary>
        [HttpPost("report_tank_compliance")]
        public async Task<ActionResult<IEnumerable<TankComplianceModel>>> ReportTankCompliance(ReportFilters reportFilters)
        {
            UnixTimestampFilter Filter = new();
            Filter.Convert(reportFilters);

            IQueryable<Compliances> compliances = _context.Compliances.AsNoTracking().Where(a => a.StartTime >= Filter.FromDay && a.StartTime <= Filter.ToDay);

            if (!reportFilters.All)
            {
                compliances = compliances.Where(a => a.TankNumber == (long)reportFilters.Number);
            }

            List<Compliances> compliancesList = await compliances.OrderByDescending(r => r.StartTime).ToListAsync();

            return _mapper.Map<List<Compliances>, List<TankComplianceModel>>(compliancesList);
        }
    }
}
