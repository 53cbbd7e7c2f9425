/*
 * Serves the api/v1 endpoints for tank configuration, tank groups, straptables, relays, live tank
 * status, leak tests and bookstock. Reads come either from the inherited configuration repository,
 * which returns tank models, or straight from the EF DataContext. Live measurements and commands
 * go through AtgService. Each write saves to the DataContext first, then reloads the repository's
 * tanks, then pushes the new configuration to AtgService, then calls UpdateRunningTimestamp, so
 * the service always sees committed rows. Many failures are returned as HTTP 200 with a string
 * Status code in the body rather than as an error status.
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
using static Valdelio.Services.AtgService;

namespace Valdelio.Controllers
{
    /// <summary>
    /// Requests must pass both the standard Authorize check and CustomAuthorizeApi. The route
    /// prefix matches the "api/v1" string given to the base constructor.
    /// </summary>
    [Authorize]
    [CustomAuthorizeApi]
    [ApiController]
    [Route("api/v1")]
    public class TanksController : ApiForwarder
    {
        /// <summary>
        /// Holds the tracked EF context that every write in this controller goes through. Each
        /// SaveChangesAsync commits on its own, so a later failure leaves earlier saves in place.
        /// </summary>
        private readonly DataContext _context;
        private readonly IMapper _mapper;
        /// <summary>
        /// Holds the source of live tank data (measurements, SLD, recirculation) and the target for
        /// commands and configuration refreshes.
        /// </summary>
        private readonly AtgService _atgService;


        /// <summary>
        /// The base class receives configRepository and exposes it as _configRepository, which the
        /// methods below use for cached tank reads and reloads.
        /// </summary>
        public TanksController(DataContext context, IMapper mapper, AtgService atgService, IConfigurationRepository configRepository) : base("api/v1", configRepository)
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
        }

        /// <summary>
        /// Waits synchronously for the repository's configured tank count and narrows it to int.
        /// GetTankGroups uses it as a Take limit.
        /// </summary>
        private int NumberOfTanks()
        {
            return (int)_configRepository.NumberOfTanks().Result;
        }

        /// <summary>
        /// Fills each tank's TankGroupIds with the numbers of every tank in the list that has the
        /// same TankGroup, the tank itself included. Example: tanks 1 and 2 in group 3 and tank 4
        /// in group 0 give [1,2] to both 1 and 2 and [4] to tank 4, plus any other group-0 tanks.
        /// The list is changed in place and the same instance is returned.
        /// </summary>
        private List<TankConfigModel> ApplyConnectedTanks(List<TankConfigModel> tanks)
        {
            foreach (var tank in tanks)
            {
                tank.TankGroupIds = new List<long>(
                                    from t in tanks where t.TankGroup == tank.TankGroup select t.TankNumber
                                    ).ToArray();
            }

            return tanks;
        }

        [HttpGet("tanks")]
        public async Task<ActionResult<IEnumerable<TankConfigModel>>> GetTanks()
        {
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            List<TankConfigModel> tankConfigs = _mapper.Map<List<TankConfigModel>>(tanks);

            // The mapped configs carry only stored settings, so each one gets its current
            // measurement attached and its probe capability updated from AtgService.
            foreach (var tankConfig in tankConfigs)
            {
                tankConfig.Measurement = _atgService.GetTankData(tankConfig.TankNumber);
                _atgService.UpdateProbeCapability(tankConfig);
            }

            return tankConfigs;
        }

        [HttpGet("tanks_groups")]
        public async Task<ActionResult<IEnumerable<TankGroupModel>>> GetTankGroups()
        {
            // Ordering by TankNumber before Take means only the first N tanks by number are
            // considered, where N is the configured tank count. Tanks above that limit are left
            // out of every group.
            List<Tanks> tanks = await _context.Tanks.OrderBy(r => r.TankNumber).Take(NumberOfTanks()).ToListAsync();

            // Group 0 is included when an ungrouped tank is present. A group is returned only if a
            // TankGroups row with that number exists.
            var groupIds = tanks.Select(r => r.TankGroup).Distinct();
            List<TankGroups> groups = await _context.TankGroups.Where(g => groupIds.Contains(g.GroupNumber)).ToListAsync();
            List<TankGroupModel> tankGroups = _mapper.Map<List<TankGroupModel>>(groups);

            foreach (var group in tankGroups)
            {
                // A null TankNumber is listed as 0. Because the tanks are ordered, ConnectedTanks
                // is ascending.
                group.ConnectedTanks = new List<long>(from t in tanks where t.TankGroup == @group.GroupNumber select t.TankNumber ?? 0);
                if (group.ConnectedTanks.Count > 0)
                {
                    // The lowest-numbered tank of the group supplies the product family and
                    // manifold type for the whole group.
                    var tank = tanks.Where(t => t.TankNumber == group.ConnectedTanks[0]).FirstOrDefault();

                    // One product lookup runs per group. If no product matches, ProductFamily and
                    // ProductType keep whatever the mapper set.
                    var product = await _context.ProductTypes.Where(r => r.Key == tank.ProductFamily).FirstOrDefaultAsync();
                    if (product != null)
                    {
                        group.ProductFamily = product.Key ?? 0;
                        group.ProductType = product.Name;
                    }

                    group.ManifoldType = tank.ManifoldType ?? 0;
                }
            }

            return tankGroups;
        }

        [HttpPost("save_tank_group")]
        public async Task<ActionResult> TankGroupConfig(TankGroupWithSerializeModel tankGroup)
        {

            // GroupNumber 0 asks for a group to be assigned. The group already held by the first
            // connected tank (in request order) that belongs to one is reused, so editing a group
            // without its number does not create a duplicate.
            if (tankGroup.GroupNumber == 0)
            {
                foreach (var tankNumber in tankGroup.ConnectedTanks.Select(t => t.TankNumber))
                {
                    var dbTank = await _context.Tanks.Where(r => r.TankNumber == tankNumber).FirstOrDefaultAsync();
                    if (dbTank != null && dbTank.TankGroup != 0)
                    {
                        tankGroup.GroupNumber = dbTank.TankGroup ?? 0;
                        break;
                    }
                }
            }
            // If no connected tank is grouped yet, a new number is allocated as the highest group
            // in use plus one. Example: tanks in groups 2 and 5 give 6. No grouped tanks, or only
            // null groups, give 1.
            if (tankGroup.GroupNumber == 0)
            {
                var list = await _context.Tanks.Select(r => r.TankGroup).Where(r => r != 0).ToListAsync();
                long groupNumber = 1;
                if (list != null && list.Count > 0)
                {
                    var max = list.Max();
                    if (max != null)
                        groupNumber = max.Value + 1;
                }
                tankGroup.GroupNumber = groupNumber;
            }

            // Creates or updates the TankGroups row. It is saved before any tank is touched, so
            // tanks never reference an unsaved group.
            var dbGroup = await _context.TankGroups.Where(r => r.GroupNumber == tankGroup.GroupNumber).FirstOrDefaultAsync();
            if (dbGroup == null)
            {
                dbGroup = _mapper.Map<TankGroups>(tankGroup);
                _context.Add(dbGroup);
            }
            else
            {
                _mapper.Map(tankGroup, dbGroup);
            }

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // The concurrency failure is reported as 200 with Status "1", not as an HTTP
                // error.
                return Ok(new
                {
                    Status = "1",
                    Message = "Database save error",
                });
            }

            // Tanks that are stored as members of the group but are missing from ConnectedTanks
            // are released. Group, manifold type and offset are reset to 0, and LargeTankMode
            // becomes true only if MaxVolume exceeds 49210. Each released tank is saved on its
            // own.
            var tankNums = await _context.Tanks
                .Where(r => r.TankGroup == tankGroup.GroupNumber)
                .ToListAsync();

            foreach (Tanks tank in tankNums)
            {
                if (tankGroup.ConnectedTanks.Select(t => t.TankNumber).Contains(tank.TankNumber ?? 0) == false)
                {
                    tank.TankGroup = 0;
                    tank.ManifoldType = 0;
                    tank.ManifoldOffset = 0;
                    tank.LargeTankMode = tank.MaxVolume > 49210;
                    try
                    {
                        await _context.SaveChangesAsync();
                    }
                    catch (DbUpdateConcurrencyException)
                    {
                        return Ok(new
                        {
                            Status = "1",
                            Message = "Database save error",
                        });
                    }
                }
            }

            // After the loop this holds the product family of the last connected tank found in the
            // database. It is used to fill the group's product fields.
            long productFamily = 0;

            // Each connected tank takes the group number and manifold type, is forced into
            // large-tank mode and gets the request's Serialize value. The save runs on every
            // iteration, even when no tank was found.
            foreach (var tank in tankGroup.ConnectedTanks)
            {
                var dbTank = await _context.Tanks.Where(r => r.TankNumber == tank.TankNumber).FirstOrDefaultAsync();
                if (dbTank != null)
                {
                    productFamily = dbTank.ProductFamily ?? 0;
                    dbTank.TankGroup = tankGroup.GroupNumber;
                    dbTank.ManifoldType = tankGroup.ManifoldType;
                    dbTank.LargeTankMode = true; // Always used in groups
                    dbTank.Serialize = tank.Serialize;
                    if (dbTank.AutoLeakTestType == 2)
                    {
                        // CSLD is not supported in tank groups of more than three tanks, disable it
                        if (tankGroup.ConnectedTanks.Count > 3)
                        {
                            Logger.Log(Logger.Component.Webui, Logger.Level.Warning, $"CSLD will be disabled for tank: {dbTank.TankNumber}, tank group: {dbTank.TankGroup}");
                            dbTank.AutoLeakTestType = 0;
                        }
                    }
                }
                // save to actualize
                try
                {
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    return Ok(new
                    {
                        Status = "1",
                        Message = "Database save error",
                    });
                }
            }

            // Disconnected tanks only have Serialize updated here. Removing them from the group
            // was already done in the release step above.
            if (tankGroup.DisconnectedTanks != null)
            {
                foreach (var tank in tankGroup.DisconnectedTanks)
                {
                    var dbTank = await _context.Tanks.Where(r => r.TankNumber == tank.TankNumber).FirstOrDefaultAsync();
                    if (dbTank != null)
                    {
                        dbTank.Serialize = tank.Serialize;
                    }

                    try
                    {
                        await _context.SaveChangesAsync();
                    }
                    catch (DbUpdateConcurrencyException)
                    {
                        return Ok(new
                        {
                            Status = "1",
                            Message = "Database save error",
                        });
                    }

                }
            }

            // Fills ProductFamily and ProductType on the request model from the product looked up
            // by productFamily. Nothing is looked up when no connected tank had a family.
            if (productFamily != 0)
            {
                var product = await _context.ProductTypes.Where(r => r.Key == productFamily).FirstOrDefaultAsync();
                if (product != null)
                {
                    tankGroup.ProductFamily = product.Key ?? 0;
                    tankGroup.ProductType = product.Name;
                }
            }

            // The reload has to come after all saves so that UpdateTankConfig hands AtgService the
            // new grouping.
            _configRepository.ReloadTanks();
            _atgService.UpdateTankConfig();


            await UpdateRunningTimestamp();

            return Ok(new { Message = "Group defined" });
        }

        [HttpPost("delete_tank_group")]
        public async Task<ActionResult> DeleteTankGroup(TankGroupWithSerializeModel tankGroup)
        {
            // Collects the member tank numbers first, then loads and resets each tank
            // individually.
            var id = tankGroup.GroupNumber;
            var tankNums = await _context.Tanks
                .Where(t => t.TankGroup == id)
                .Select(t => t.TankNumber ?? 0)
                .ToListAsync();

            foreach (var tankNumber in tankNums)
            {
                var tank = await _context.Tanks
                    .Where(t => t.TankNumber == tankNumber)
                    .FirstOrDefaultAsync();

                tank.TankGroup = 0;
                tank.ManifoldType = 0;
                tank.ManifoldOffset = 0;
                // The same release rules as in TankGroupConfig apply: group, manifold and offset
                // are cleared and LargeTankMode is recomputed from MaxVolume.
                tank.LargeTankMode = tank.MaxVolume > 49210;
                // Serialize comes from the matching DisconnectedTanks entry. If the list is null
                // or has no entry for this tank, Serialize becomes null.
                tank.Serialize = tankGroup.DisconnectedTanks?.FirstOrDefault(t => t.TankNumber == tankNumber)?.Serialize;
                try
                {
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException){}
            }

            _configRepository.ReloadTanks();
            _atgService.UpdateTankConfig();


            await UpdateRunningTimestamp();

            return Ok(new { Message = "Group deleted" });
        }

        [HttpGet("tanks_groups_inventory")]
        public async Task<ActionResult<IEnumerable<TankGroupInventoryModel>>> GetTankGroupInventories()
        {
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();

            // Only tanks with a non-zero group are counted, so ungrouped tanks never form an
            // inventory entry. Groups appear in the order their first tank appears in the
            // repository list.
            var groupIds = tanks.Where(t => t.TankGroup != 0).Select(t => t.TankGroup).Distinct().ToList();
            List<TankGroupInventoryModel> tankGroups = [];

            foreach (var groupId in groupIds)
            {
                TankGroupInventoryModel group = new()
                {
                    GroupNumber = groupId,
                    ConnectedTanks = new List<long>(from t in tanks where t.TankGroup == groupId select t.TankNumber)
                };

                if (group.ConnectedTanks.Count > 0)
                {
                    // Description, product and manifold type come from the group's first listed
                    // tank.
                    var tank = tanks.Where(t => t.TankNumber == group.ConnectedTanks[0]).FirstOrDefault();
                    if (tank != null)
                    {
                        group.GroupDescription = tank.GroupName;
                        group.ProductFamily = tank.ProductFamily;
                        group.ProductType = tank.ProductFamilyName;
                        group.ManifoldType = tank.ManifoldType;
                    }
                }

                // Each member tank's live data is mapped onto the same group object in turn. How
                // values from several tanks combine depends on that mapping: a field that is only
                // overwritten ends up with the last tank's value.
                foreach (var tank in group.ConnectedTanks)
                {
                    _mapper.Map(_atgService.GetTankData(tank), group);
                }

                tankGroups.Add(group);
            }

            return tankGroups;
        }

        [HttpGet("tanks_headers")]
        public async Task<ActionResult<IEnumerable<TankHeaderModel>>> GetTankHeaders()
        {
            List<TankRepositoryModel> tanks = await _configRepository.GetTanksAsync();
            // Header data is a straight mapping of the repository models, with no live values.
            List<TankHeaderModel> tankHeaders = _mapper.Map<List<TankHeaderModel>>(tanks);

            return tankHeaders;
        }

        [HttpGet("tank_status/{id}")]
        public async Task<ActionResult<TankStatusModel>> GetTankStatus(long id)
        {
            var tank = await _configRepository.GetTankAsync(id);

            if (tank == null)
            {
                return NotFound(new { Message = "Invalid tankNumber" });
            }

            var tankStatus = _mapper.Map<TankStatusModel>(tank);

            // The live measurement is also mapped into the Delivery and Leakage sub-models. Those
            // sub-models must already exist on the mapped status, because Map(source, destination)
            // writes into them.
            tankStatus.Measurement = _atgService.GetTankData(tankStatus.TankNumber);
            _mapper.Map(tankStatus.Measurement, tankStatus.Delivery);
            _mapper.Map(tankStatus.Measurement, tankStatus.Leakage);
            tankStatus.SldLeakage = _atgService.GetSldTestStatus(tankStatus.TankNumber);
            tankStatus.SldCounters = _atgService.GetTankSldCounters(tankStatus.TankNumber);
            tankStatus.Manifold = _atgService.GetManifoldBroken(tankStatus.TankNumber);
            tankStatus.Recirculation = _atgService.GetTankRecirculationData(tankStatus.TankNumber);

            _atgService.UpdateProbeCapability(tankStatus);

            return tankStatus;
        }

        [HttpPost("tank")]
        public async Task<ActionResult<TankModel>> TankConfig(TankModel tank)
        {
            var dbTank = await _context.Tanks
                .Include(t => t.RecirculationSensors)
                .Where(r => r.TankNumber == tank.TankNumber)
                .FirstOrDefaultAsync();

            if (dbTank == null)
            {
                return NotFound(new { Message = "Invalid tankNumber" });
            }

            // Recirculation sensors with no owning tank are deleted for all tanks, not just this
            // one. The removal is only staged, and it is committed by the save below together with
            // the tank changes.
            var dbRecirculationSensors = await _context.RecirculationSensors
                .Where(r => r.TanksId == null)
                .ToListAsync();

            _context.RecirculationSensors.RemoveRange(dbRecirculationSensors);

            bool update = true;

            // Reads the role from the standard role claim. A missing or non-numeric value leaves
            // userRole at 0, which matches neither Admin nor Installer.
            int.TryParse(User.FindFirst("http://schemas.microsoft.com/ws/2008/06/identity/claims/role")?.Value, out int userRole);

            // Waits synchronously for the settings and reads the weights-and-measures lock flag.
            bool lockWeights = _configRepository.GetSettingsAsync().Result.Feature.WeightsMeasuresLock;

            Logger.Log(Logger.Component.Webui, Logger.Level.Info, $"TankConfig: userRole:{userRole}, weightsMeasuresLock:{lockWeights}");
            // Under the lock, TestVendThreshold is always written. For a user who is neither Admin
            // nor Installer, the protected fields in the request are overwritten with the stored
            // values, so the full mapping below changes only the unlocked fields. For Admin or
            // Installer, the mapping is skipped entirely.
            if (lockWeights)
            {
                dbTank.TestVendThreshold = tank.TestVendThreshold;

                if ((userRole != (int)Users.UserRole.Admin) && (userRole != (int)Users.UserRole.Installer))
                {
                    tank.AefSeparationThreshold = dbTank.AefSeparationThreshold;
                    tank.AefT1Inner = dbTank.AefT1Inner ?? 0;
                    tank.AefT2Inner = dbTank.AefT2Inner ?? 0;
                    tank.AefWaterThreshold = dbTank.AefWaterThreshold;
                    tank.ApplicationType = dbTank.ApplicationType ?? 0;
                    tank.Enabled = dbTank.Enabled;
                    tank.MeasuredDensityTolerance = dbTank.MeasuredDensityTolerance;
                    tank.OffsetProduct = dbTank.OffsetProduct ?? 0;
                    tank.OffsetWater = dbTank.OffsetWater ?? 0;
                    tank.ProbeAefDensmeterCoeffA = dbTank.ProbeAefDensmeterCoeffA ?? 0;
                    tank.ProbeAefDensmeterCoeffB = dbTank.ProbeAefDensmeterCoeffB ?? 0;
                    tank.ProbeDensmeter = dbTank.ProbeDensmeter;
                    tank.ProbeDensmeterCoeffA = dbTank.ProbeDensmeterCoeffA ?? 0;
                    tank.ProbeDensmeterCoeffB = dbTank.ProbeDensmeterCoeffB ?? 0;
                    tank.ProbeModelLabel = dbTank.ProbeModelLabel ?? "";
                    tank.ProbeType = dbTank.ProbeType ?? 0;
                    tank.ProbeVelocity = dbTank.ProbeVelocity ?? 0;
                    tank.ProbeWaterFloat = dbTank.ProbeWaterFloat ?? 0;
                    tank.ProbeWaterIgnore = dbTank.ProbeWaterIgnore;
                    tank.ProductFamily = dbTank.ProductFamily ?? 0;
                    tank.Serial = dbTank.Serial ?? "";
                    tank.TankGroup = dbTank.TankGroup ?? 0;
                    tank.UseCalibratedStraptable = dbTank.UseCalibratedStraptable ?? false;
                }
                else
                {
                    update = false;
                }
            }
            // An Installer may only change TestVendThreshold, lock or not. Resulting cases: lock
            // off and not Installer gives a full update. Lock on and neither role gives a partial
            // update. Lock on and Admin, or Installer in any case, gives TestVendThreshold only.
            if (userRole == (int)Users.UserRole.Installer)
            {
                dbTank.TestVendThreshold = tank.TestVendThreshold;
                update = false;
            }

            if (update)
            {
                _mapper.Map(tank, dbTank);
            }

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency failure here is returned as 404 without a message body.
                return NotFound();
            }

            _configRepository.ReloadTanks();
            _atgService.UpdateTankConfig();
            // After the reload and the config push, a tank setup request is also sent.
            _atgService.AnywhereSendTankSetupRequest();

            await UpdateRunningTimestamp();

            return _mapper.Map<TankConfigModel>(dbTank);
        }

        [HttpPost("tank_strap")]
        public async Task<ActionResult<TankConfigModel>> TankStrap(TankStraptableModel tankStraptable)
        {
            Tanks? dbTank = await _context.Tanks.Where(r => r.TankNumber == tankStraptable.TankNumber).FirstOrDefaultAsync();

            if (dbTank == null)
            {
                return NotFound(new { Message = "Invalid tankNumber" });
            }

            // Rows must rise strictly in both level and volume. The sentinel of -0.000001 lets a
            // first row of 0 mm and 0 L pass. Count is the 1-based row reported on failure.
            // Example: (0,0), (100,50), (100,60) returns Status "2" with "Line:3".
            int count = 1;
            StraptableDetailsModel preStrapDetail = new();
            preStrapDetail.LevelMm = -0.000001;
            preStrapDetail.VolumeLt = -0.000001;
            foreach (StraptableDetailsModel strapDetail in tankStraptable.Straptable.Details)
            {
                if (preStrapDetail.LevelMm >= strapDetail.LevelMm || preStrapDetail.VolumeLt >= strapDetail.VolumeLt)
                {
                    return Ok(new { Status = "2", Message = "Wrong value. Line:" + count });
                }
                preStrapDetail = strapDetail;
                count++;
            }

            var existingStraptable = await _context.StraptableDetails
                .Where(r => r.StraptablesId == dbTank.StraptableId)
                .ToListAsync();

            // The old details and the old straptable are deleted. The straptable is removed
            // through a stub that carries only its Id, without loading it. Both deletions are
            // committed by the first save below.
            _context.StraptableDetails.RemoveRange(existingStraptable);

            var straptableToRemove = new Straptables
            {
                Id = dbTank.StraptableId ?? 0,
            };
            _context.Straptables.Remove(straptableToRemove);

            if (tankStraptable.TankSerialize != null && tankStraptable.TankSerialize != dbTank.Serialize)
            {
                dbTank.Serialize = tankStraptable.TankSerialize;
                Logger.Log(Logger.Component.Webui, Logger.Level.Info, $"tank: {tankStraptable.TankNumber}, updated serialize: {tankStraptable.TankSerialize}");
            }
            // Resetting Id to 0 makes the database assign a new key, so the new table never
            // collides with the one being removed. The details are also stored in ascending level
            // order.
            var dbStraptable = _mapper.Map<Straptables>(tankStraptable.Straptable);
            dbStraptable.Id = 0; // Force new id
            // order by LevelMm
            dbStraptable.Details = dbStraptable.Details.OrderBy(r => r.LevelMm).ToList();

            // Add to database
            await _context.Straptables.AddAsync(dbStraptable);

            // This first save commits the deletions and the insert, and gives dbStraptable its
            // generated Id, which is needed before the tank can be linked to it.
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                Logger.Log(Logger.Component.Webui, Logger.Level.Info, $"ERROR: tank {tankStraptable.TankNumber} straptable - DB Update Concurrency Exception");
                return Ok(new { Status = "1", Message = "Database save error" });
            }

            dbTank.StraptableId = dbStraptable.Id;
            // If the new table has no id or no rows, both maxima stay 0.
            dbTank.MaxLevel = 0;
            dbTank.MaxVolume = 0;

            if (dbStraptable.Id > 0 && dbStraptable.Details.Count() > 0)
            {
                // Because the rows are sorted and increasing, the last row with a positive level
                // or volume is the final row. Its values become the tank's maximum level and
                // maximum volume.
                dbTank.MaxLevel = dbStraptable.Details.FindLast(r => r.LevelMm > 0).LevelMm;
                dbTank.MaxVolume = dbStraptable.Details.FindLast(r => r.VolumeLt > 0).VolumeLt;

                // A stored rate of 5 is recomputed from the new maxima as volume per mm, with a
                // floor of 1, and 11 when MaxLevel is 0. Example: 30000 L over 2500 mm gives 12. A
                // ratio of 0.8 gives 1.
                if (dbTank.CustomTankLeakRate == 5)
                {
                    // recalulate with new values
                    dbTank.CustomTankLeakRate = Math.Round(dbTank.MaxLevel > 0 ? (dbTank.MaxVolume / dbTank.MaxLevel > 1 ? (double)(dbTank.MaxVolume / dbTank.MaxLevel) : 1) : 11);
                }
            }



            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                Logger.Log(Logger.Component.Webui, Logger.Level.Info, $"ERROR: tank {tankStraptable.TankNumber} straptable - DB Update Concurrency Exception");
                return Ok(new { Status = "1", Message = "Database save error" });
            }

            _configRepository.ReloadTanks();
            _atgService.UpdateTankConfig();
            _atgService.AnywhereSendTankSetupRequest();

            await UpdateRunningTimestamp();

            // Success is reported as Status "0", with the updated tank config placed in the
            // Message field.
            return Ok(new
            {
                Status = "0",
                Message = _mapper.Map<TankConfigModel>(dbTank),
            });
        }

        [HttpPost("tank_relays")]
        public async Task<ActionResult<TankConfigModel>> TankRelays(TankRelaysModel tankRelays)
        {
            var dbTank = await _context.Tanks
                .Include(t => t.Relays)
                .Where(r => r.TankNumber == tankRelays.TankNumber)
                .FirstOrDefaultAsync();

            if (dbTank == null)
            {
                return NotFound(new { Message = "Invalid tankNumber" });
            }

            // Relays are matched on both RelayNumber and Location. A match is updated in place,
            // and a relay with no match is appended as a new one. Relays not named in the request
            // are kept.
            foreach (var relay in tankRelays.Relays)
            {

                if (dbTank.Relays is null)
                {
                    dbTank.Relays = [];
                }

                var dbRelay = dbTank.Relays
                    .Where(r => r.RelayNumber == relay.RelayNumber && r.Location == relay.Location)
                    .FirstOrDefault();

                if (dbRelay is null)
                {
                    dbRelay = new Relays();
                    dbTank.Relays.Add(dbRelay);
                }


                _mapper.Map(relay, dbRelay);
            }

            // Marks the tank and its loaded relay graph for update before saving.
            _context.Update(dbTank);

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                return StatusCode(500, new { Message = "Error saving data" });
            }

            _configRepository.ReloadTanks();
            // Relay changes refresh the action configuration instead of the tank configuration.
            _atgService.UpdateActionConfig();

            await UpdateRunningTimestamp();

            return _mapper.Map<TankConfigModel>(dbTank);
        }

        [HttpPost("tank_ack/{id}")]
        public async Task<ActionResult> PostTankAck(long id)
        {
            // Looks the tank up by its primary key, then acknowledges alarms using the tank's
            // TankNumber, with 0 if that is null.
            var tank = await _context.Tanks.FindAsync(id);

            if (tank is null)
            {
                return NotFound(new { Message = "Invalid tankNumber" });
            }

            await _atgService.AckTankAlarms(tank.TankNumber ?? 0);

            return Ok(new { Message = "Ack sent successfully" });
        }

        [HttpPost("tank_leakage_start/{id}")]
        public ActionResult StartLeakTest(long id, [FromQuery] int type)
        {
            // The type query value is passed through unchecked. Any false result from the service
            // is reported as an invalid tank.
            var successful = _atgService.StartLeakTest(id, type);

            if (!successful)
            {
                return NotFound(new { Message = "Invalid tankNumber" });
            }

            return Ok(new { Message = "Leakage check started successfully" });
        }

        [HttpPost("tank_leakage_stop/{id}")]
        public ActionResult StopLeakTest(long id)
        {
            var successful = _atgService.StopLeakTest(id);

            if (!successful)
            {
                return NotFound(new { Message = "Invalid tankNumber" });
            }

            return Ok(new { Message = "Leakage check stopped successfully" });
        }

        [HttpPost("lld_leakage_start/{id}")]
        public ActionResult LldStartLeakTest(long id, [FromQuery] int type)
        {
            // id - line number
            var successful = _atgService.LldStartLeakTest(id, type);

            if (!successful)
            {
                return NotFound(new { Message = "Invalid lineNumber" });
            }

            return Ok(new { Message = "Leakage check started successfully" });
        }

        [HttpPost("lld_leakage_stop/{id}")]
        public ActionResult LldStopLeakTest(long id)
        {
            // id - line number
            var successful = _atgService.LldStopLeakTest(id);

            if (!successful)
            {
                return NotFound(new { Message = "Invalid lineNumber" });
            }

            return Ok(new { Message = "Leakage check stopped successfully" });
        }

        [HttpPost("csld_data_reset")]
        public ActionResult CsldDataReset(CsldDataResetModel data)
        {
            // When All is set, 0 is passed in place of a tank number.
            var result = _atgService.CsldDataReset(data.All ? 0 : data.TankNumber);

            if (!result)
            {
                return NotFound(new { Message = "Invalid request" });
            }

            return Ok(new { Message = "CSld data reset successfully" });
        }

        [HttpGet("pos_bookstock/{id}")]
        public async Task<ActionResult<BookstockPosModel>> GetPosBookstock(long id)
        {
            BookstockPosModel? bookstock = null;

            // The tank must exist in the repository before the id is narrowed to UInt32 for the
            // service. Both a missing tank and a null result give Status "3".
            var tank = await _configRepository.GetTankAsync(id);

            if (tank == null)
            {
                return BadRequest(new { Status = "3", Message = "Invalid tank number" });
            }

            bookstock = _atgService.GetTankBookstockPos((UInt32)id);
            if (bookstock is null)
            {
                return BadRequest(new { Status = "3", Message = "Invalid tank number" });
            }

            return bookstock;
        }

        [HttpPost("pos_bookstock")]
        public async Task<ActionResult<BookstockPosModel>> SetPosBookstock(BookstockPosModel bookstock)
        {
            var tank = await _configRepository.GetTankAsync(bookstock.TankNumber);

            if (tank == null)
            {
                return BadRequest(new { Status = "3", Message = "Invalid tank number" });
            }

            // In a group, only the tank with GroupOrderIdx 1 accepts a bookstock. Ungrouped tanks
            // (group 0) always pass this check.
            if (tank.TankGroup != 0 && tank.GroupOrderIdx != 1)
            {
                return BadRequest(new { Status = "6", Message = "Tank is not the main tank in the group" });
            }

            _atgService.SetTankBookstockPos(bookstock);

            return bookstock;
        }

        [HttpPost("bookstock")]
        public async Task<ActionResult<BookstockModel>> SetBookstock(BookstockModel bookstock)
        {
            var tank = await _configRepository.GetTankAsync(bookstock.TankNumber);

            if (tank == null)
            {
                return BadRequest(new { Status = "3", Message = "Invalid tank number" });
            }

            if (tank.TankGroup != 0 && tank.GroupOrderIdx != 1)
            {
                return BadRequest(new { Status = "6", Message = "Tank is not the main tank in the group" });
            }

            // Negative volumes are rejected with Status "5" before the service is called.
            if (bookstock.Volume < 0 || bookstock.VolumeComp < 0)
            {
                return BadRequest(new { Status = "5", Message = "Invalid parameters" });
            }

            // The service's result codes map to responses: 1 gives Status "7", 2 gives Status "8",
            // and any other value echoes the request back as success.
            int result = await _atgService.SetTankBookstock(bookstock);

            if (result == 1)
            {
                return BadRequest(new { Status = "7", Message = "Delivery not found" });
            }
            else if (result == 2)
            {
                return BadRequest(new { Status = "8", Message = "Busy" });
            }

            return bookstock;
        }
    }
}
