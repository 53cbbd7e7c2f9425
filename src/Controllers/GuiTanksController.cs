/*
 * An HTTP API under the gui/v1 route that serves tank information to a front end. It combines tank
 * configuration from the configuration repository with live readings from AtgService, using
 * AutoMapper to shape the responses. Most read endpoints load the full tank list, take all of it
 * or a slice, and fill in each item by tank number with measurements, probe, leak, delivery or SLD
 * data. The four ranged endpoints share the same from/to parsing and clamping against the
 * configured tank count. The action endpoints forward acknowledgements, leak test commands and
 * CSLD resets to AtgService and answer 404 when it reports failure.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valdelio.Controllers
{
    [ApiController]
    [CustomAuthorizeApi]
    [Route("gui/v1")]
    public class GuiTanksController : ApiForwarder
    {
        private readonly DataContext _context;
        private readonly IMapper _mapper;
        private readonly AtgService _atgService;

        /// <summary>
        /// The same route prefix and the configuration repository are passed to the ApiForwarder
        /// base; the configuration repository used by the endpoints below is reached as
        /// _configRepository rather than through a field declared here.
        /// </summary>
        public GuiTanksController(DataContext context, IMapper mapper, AtgService atgService, IConfigurationRepository configRepository)
            : base("gui/v1", configRepository)
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
        }
        private DateTime GetLastTankStatusTime()
        {
            return _atgService.GetLastTankStatusTime();
        }
        /// <summary>
        /// Waits on the repository's asynchronous count through Result and narrows it to int. The
        /// ranged endpoints use it as the highest valid tank position.
        /// </summary>
        private int NumberOfTanks()
        {
            return (int)_configRepository.NumberOfTanks().Result;
        }
        [HttpGet("tanks_status")]
        public async Task<ActionResult<TanksAlarmStatusModel>> GetTanks([FromQuery] string last)
        {
            TanksAlarmStatusModel tanksAlarm = new TanksAlarmStatusModel();
            tanksAlarm.Count = 0;
            // DateTime.MinValue from the service means no status has been recorded and is reported
            // as 0; any other time becomes Unix seconds, with the DateTimeOffset constructor
            // applying the local offset for Local or Unspecified kinds.
            tanksAlarm.LastModifiedOn = (this.GetLastTankStatusTime() == DateTime.MinValue) ? 0 : (new DateTimeOffset(this.GetLastTankStatusTime())).ToUniversalTime().ToUnixTimeSeconds();
            // An absent query value counts as 0; a non-numeric value makes long.Parse throw.
            long lastDate = (String.IsNullOrEmpty(last)) ? 0 : long.Parse(last);
            // Conditional fetch: if the status changed at 120 and the client sends last=120, the
            // client is current and gets 304 with no body. With no status yet (0) and no last
            // value (0) the result is also 304.
            if (tanksAlarm.LastModifiedOn <= lastDate) {
                return StatusCode(304);
            }

            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            foreach(var tank in tanks)
            {
                // Each tank's entry is built from live service data looked up by its TankNumber,
                // not from the stored configuration row.
                TankAlarmStatusModel tankAlarm = _mapper.Map<TankAlarmStatusModel>(_atgService.GetTankData(tank.TankNumber));
                tanksAlarm.tanks.Add(tankAlarm);
                tanksAlarm.Count++;
            }
            return tanksAlarm;
        }
        [HttpGet("tanks_headers")]
        public async Task<ActionResult<IEnumerable<TankHeaderModel>>> GetTankHeaders()
        {
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            List<TankHeaderModel> tankHeaders = _mapper.Map<List<TankHeaderModel>>(tanks);
            foreach (var tank in tankHeaders)
            {
                // Runs one database query per header, matching the header's ProductFamily against
                // the ProductTypes key.
                var product = await _context.ProductTypes.FirstOrDefaultAsync(product => product.Key == (long?)tank.ProductFamily);
                if (product != null)
                {
                    // ColorKey 1 to 4 picks a named colour. Any other key, and also a missing
                    // product type, falls back to blue.
                    switch (product.ColorKey)
                    {
                        case 1:
                            tank.ProductColor = "black";
                            break;
                        case 2:
                            tank.ProductColor = "yellow";
                            break;
                        case 3:
                            tank.ProductColor = "orange";
                            break;
                        case 4:
                            tank.ProductColor = "green";
                            break;
                        default:
                            tank.ProductColor = "blue";
                            break;
                    }
                }
                else
                {
                    tank.ProductColor = "blue";
                }
            }
            return tankHeaders;
        }

        [HttpGet("tanks")]
        public async Task<ActionResult<IEnumerable<TankConfigModel>>> GetTanks()
        {
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            List<TankConfigModel> tanksConfig = _mapper.Map<List<TankConfigModel>>(tanks);
            foreach (var tank in tanksConfig)
            {
                // The measurement is attached before the model is passed to UpdateProbeCapability,
                // which receives the whole config model.
                tank.Measurement = _atgService.GetTankData(tank.TankNumber);
                _atgService.UpdateProbeCapability(tank);
            }
            return tanksConfig;
        }

        [HttpPost("tank_ack/{id}")]
        public async Task<ActionResult> PostTankAck(long id)
        {
            // The route id selects the configuration record; the acknowledgement below is then
            // sent using that record's TankNumber.
            var tank = await _configRepository.GetTankAsync(id);
            if (tank == null)
            {
                return NotFound(new { message = "Invalid tankNumber" });
            }

            await _atgService.AckTankAlarms(tank.TankNumber);

            return Ok(new { message = "Ack sent successfully" });
        }

        [HttpGet("straptable/{tankId}")]
        public async Task<ActionResult<IEnumerable<StraptableDetailsModel>>> GetStraptable(long tankId)
        {
            var tank = await _configRepository.GetTankAsync(tankId);
            if (tank == null)
            {
                return NotFound(new { message = "Invalid tankNumber" });
            }

            // Detail rows are sorted by LevelMm ascending before mapping, so the table is returned
            // in rising level order.
            IEnumerable<StraptableDetailsModel> straptable = _mapper.Map<List<StraptableDetailsModel>>(tank.Straptable.Details.OrderBy(d => d.LevelMm).ToList());
            return straptable.ToList();
        }

        [HttpGet("sld_status")]
        public async Task<ActionResult<IEnumerable<SldStatusModel>>> GetSldStatuses([FromQuery] string from, [FromQuery] string to)
        {
            int number_of_tanks = NumberOfTanks();
            // A missing from starts at tank 1, and values below 1 are raised to 1.
            int first = (String.IsNullOrEmpty(from)) ? 1 : int.Parse(from);
            if (first < 1)
            {
                first = 1;
            }
            // The range is inclusive: from=2,to=4 gives cnt=3. With no to, only one tank is
            // returned. With from=0,to=3, first becomes 1 and cnt is 3.
            int cnt = (String.IsNullOrEmpty(to)) ? 1 : int.Parse(to) - first + 1;
            // Rejects a start past the configured tank count, or a to that lies before from.
            if (first < 1 || first > number_of_tanks || cnt < 1)
            {
                return NotFound(new { message = "Invalid tankNumber" });
            }

            // Trims the end of the range to the last tank: with 5 tanks, from=4,to=9 gives cnt=6,
            // which is cut to 2 (tanks 4 and 5).
            if ((first + cnt - 1) > number_of_tanks)
            {
                cnt = number_of_tanks - first + 1;
            }

            List<SldStatusModel> sldStatuses = new List<SldStatusModel>();
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            // GetRange slices by position in the repository list, not by tank number. It throws
            // ArgumentException if the list holds fewer entries than the configured count implies.
            List<TankStatusModel> tankStatuses = _mapper.Map<List<TankStatusModel>>(tanks.GetRange(first - 1, cnt));
            foreach (var tankStatus in tankStatuses)
            {
                SldStatusModel sldStatus = new SldStatusModel();
                // The last leakage report comes from stored configuration, while the counters are
                // read live for the tank.
                sldStatus.SldLeakageLastReport = tankStatus.SldLeakageLastReport;
                sldStatus.SldCounters = _atgService.GetTankSldCounters(tankStatus.TankNumber);

                sldStatuses.Add(sldStatus);
            }

            return sldStatuses;
        }

        [HttpGet("leakages")]
        public async Task<ActionResult<IEnumerable<TankLeakageModel>>> GetTankLeakages([FromQuery] string from, [FromQuery] string to)
        {
            int number_of_tanks = NumberOfTanks();
            int first = (String.IsNullOrEmpty(from)) ? 1 : int.Parse(from);
            if (first < 1)
            {
                first = 1;
            }
            int cnt = (String.IsNullOrEmpty(to)) ? 1 : int.Parse(to) - first + 1;
            if (first < 1 || first > number_of_tanks || cnt < 1)
            {
                return NotFound(new { message = "Invalid tankNumber" });
            }

            if ((first + cnt - 1) > number_of_tanks)
            {
                cnt = number_of_tanks - first + 1;
            }

            List<TankLeakageModel> leakages = new List<TankLeakageModel>();
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            List<TankStatusModel> tankStatuses = _mapper.Map<List<TankStatusModel>>(tanks.GetRange(first - 1, cnt));
            foreach (var tankStatus in tankStatuses)
            {
                // The live measurement is loaded first so it can be copied onto both leak models
                // below.
                tankStatus.Measurement = _atgService.GetTankData(tankStatus.TankNumber);
                TankLeakageModel tankLeakage = new TankLeakageModel();
                // Leakage and TltLeakage are the status model's own objects; the Map calls below
                // write measurement fields into them in place rather than creating new ones.
                tankLeakage.Leakage = tankStatus.Leakage;
                tankLeakage.TltLeakage = tankStatus.TltLeakage;
                tankLeakage.SldLeakage = _atgService.GetSldTestStatus(tankStatus.TankNumber);

                _mapper.Map<MeasurementModel, LeakageModel>(tankStatus.Measurement, tankLeakage.Leakage);
                _mapper.Map<MeasurementModel, LeakageModel>(tankStatus.Measurement, tankLeakage.TltLeakage);

                leakages.Add(tankLeakage);
            }
            return leakages;
        }

        [HttpGet("deliveries")]
        public async Task<ActionResult<IEnumerable<DeliveryModel>>> GetTankDeliveries([FromQuery] string from, [FromQuery] string to)
        {
            int number_of_tanks = NumberOfTanks();
            int first = (String.IsNullOrEmpty(from)) ? 1 : int.Parse(from);
            if (first < 1)
            {
                first = 1;
            }
            int cnt = (String.IsNullOrEmpty(to)) ? 1 : int.Parse(to) - first + 1;
            if (first < 1 || first > number_of_tanks || cnt < 1)
            {
                return NotFound(new { message = "Invalid tankNumber" });
            }

            if ((first + cnt - 1) > number_of_tanks)
            {
                cnt = number_of_tanks - first + 1;
            }

            List<DeliveryModel> deliveries = new List<DeliveryModel>();
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            List<TankStatusModel> tankStatuses = _mapper.Map<List<TankStatusModel>>(tanks.GetRange(first - 1, cnt));
            foreach (var tankStatus in tankStatuses)
            {
                tankStatus.Measurement = _atgService.GetTankData(tankStatus.TankNumber);
                DeliveryModel delivery = new DeliveryModel();
                // The entry returned is the status model's own Delivery object, and measurement
                // fields are then mapped into it in place.
                delivery = tankStatus.Delivery;
                _mapper.Map<MeasurementModel, DeliveryModel>(tankStatus.Measurement, delivery);
                deliveries.Add(delivery);
            }
            return deliveries;
        }

        [HttpGet("inventory")]
        public async Task<ActionResult<IEnumerable<TankStatusModelGui>>> GetTankInventories([FromQuery] string from, [FromQuery] string to)
        {
            int number_of_tanks = NumberOfTanks();
            int first = (String.IsNullOrEmpty(from)) ? 1 : int.Parse(from);
            if (first < 1)
            {
                first = 1;
            }
            int cnt = (String.IsNullOrEmpty(to)) ? 1 : int.Parse(to) - first + 1;
            if (first < 1 || first > number_of_tanks || cnt < 1)
            {
                return NotFound(new { message = "Invalid tankNumber" });
            }

            if ((first + cnt - 1) > number_of_tanks)
            {
                cnt = number_of_tanks - first + 1;
            }

            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            List<TankStatusModelGui> tankStatuses = _mapper.Map<List<TankStatusModelGui>>(tanks.GetRange(first - 1, cnt));
            foreach (var tankStatus in tankStatuses)
            {
                // Each inventory row gets its live measurement, manifold state, probe capability
                // update and recirculation data, all looked up by tank number.
                tankStatus.Measurement = _atgService.GetTankData(tankStatus.TankNumber);
                tankStatus.Manifold = _atgService.GetManifoldBroken(tankStatus.TankNumber);
                _atgService.UpdateProbeCapability(tankStatus);
                tankStatus.Recirculation = _atgService.GetTankRecirculationData(tankStatus.TankNumber);
            }
            return tankStatuses;
        }

        [HttpGet("inventory_group")]
        public async Task<ActionResult<IEnumerable<TankGroupInventoryModel>>> GetTankGroupInventories()
        {
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            // Group 0 means the tank belongs to no group. Each non-zero group number is listed
            // once, in the order of its first appearance.
            List<long> groups = tanks.Where(t => t.TankGroup != 0).Select(t => t.TankGroup).Distinct().ToList();
            List<TankGroupInventoryModel> groupInventories = new List<TankGroupInventoryModel>();
            foreach (var group_number in groups)
            {
                TankGroupInventoryModel group = new TankGroupInventoryModel();
                group.GroupNumber = group_number;
                // Member tank numbers come from the same loaded list, in list order.
                group.ConnectedTanks = new List<long>(tanks.Where(t => t.TankGroup == group.GroupNumber).Select(t => t.TankNumber));
                if (group.ConnectedTanks.Count > 0)
                {
                    // The description and product of the whole group are taken from its first
                    // member tank.
                    var tank = tanks.Where(t => t.TankNumber == group.ConnectedTanks[0]).FirstOrDefault();
                    if (tank != null)
                    {
                        group.GroupDescription = tank.GroupName;
                        group.ProductFamily = tank.ProductFamily;
                        group.ProductType = tank.ProductFamilyName;
                    }
                }

                // Each member's measurement is mapped onto the same group object in list order, so
                // later tanks are applied on top of earlier ones.
                foreach (var tank_number in group.ConnectedTanks)
                {
                    MeasurementModel measurement = _atgService.GetTankData(tank_number);
                    _mapper.Map<MeasurementModel, TankGroupInventoryModel>(measurement, group);
                }

                groupInventories.Add(group);
            }
            return groupInventories;
        }

        [HttpPost("tank_leakage_start/{id}")]
        public ActionResult StartLeakTest(long id, [FromQuery] int type)
        {
            // A false result from the service is answered as an unknown tank with 404. The type
            // query value is forwarded unchanged.
            var ret = _atgService.StartLeakTest(id, type);
            if (ret == false)
            {
                return NotFound(new { message = "Invalid tankNumber" });
            }

            return Ok(new { message = "Leakage check started successfully" });
        }

        [HttpPost("tank_leakage_stop/{id}")]
        public ActionResult StopLeakTest(long id)
        {
            // Stopping mirrors starting: a false result from the service becomes a 404.
            var ret = _atgService.StopLeakTest(id);
            if (ret == false)
            {
                return NotFound(new { message = "Invalid tankNumber" });
            }

            return Ok(new { message = "Leakage check stopped successfully" });
        }

        [HttpPost("lld_leakage_start/{id}")]
        public ActionResult LldStartLeakTest(long id, [FromQuery] int type)
        {
            // Line leak tests use the route id as a line number, so the error message names the
            // line instead of the tank.
            var ret = _atgService.LldStartLeakTest(id, type);
            if (ret == false)
            {
                return NotFound(new { message = "Invalid lineNumber" });
            }

            return Ok(new { message = "Leakage check started successfully" });
        }

        [HttpPost("lld_leakage_stop/{id}")]
        public ActionResult LldStopLeakTest(long id)
        {
            var ret = _atgService.LldStopLeakTest(id);
            if (ret == false)
            {
                return NotFound(new { message = "Invalid lineNumber" });
            }

            return Ok(new { message = "Leakage check stopped successfully" });
        }

        [HttpPost("csld_data_reset")]
        public ActionResult CsldDataReset(CsldDataResetModel data)
        {
            // When All is set, tank number 0 is sent, which this call uses to request a reset of
            // every tank. Otherwise the given TankNumber is sent.
            var ret = _atgService.CsldDataReset((!data.All) ? data.TankNumber : 0);
            if (ret == false)
            {
                return NotFound(new { message = "Invalid request" });
            }

            return Ok(new { message = "CSld data reset successfully" });
        }
    }

}
