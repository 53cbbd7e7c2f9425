/*
 * Loads stored settings, tanks, products, hoses, schedules and the license into the in-memory
 * state that the tank manager sends to the controller, and writes measurements, alarms and
 * detected devices back to the database. Synchronize is driven by update flags: each block runs
 * only when its flag is set, copies data into shared fields, raises the matching ReadyToSend flag
 * and clears its own update flag. Tank setup first calls LimitTanksNumber, which can disable tanks
 * or their leak tests in the database and reload the tank repository before tanks are read. The
 * Save methods add one entity to a fresh context, log the handled database exceptions instead of
 * rethrowing, and return the entity Id or a count.
 */
using AutoMapper;
using Valdelio.AtgNotification;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Profiles;
using Valdelio.Services;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace Valdelio.AtgManagers
{
    public partial class cTankManager
    {
        /// <summary>
        /// Caps enabled tanks and tanks with leak test type 2 to hardware-dependent limits, then
        /// removes that leak test from tanks in crowded groups, saving only if anything changed.
        /// </summary>
        private async Task LimitTanksNumber(SettingsModel settings)
        {
            int AllowedTanks = (int)settings.Site.NumberOfTanks;

            // Only the first NumberOfTanks rows by Id are loaded, using the uncapped setting
            // value, so tanks beyond that count are never examined or changed here.
            var _context = atg.DbContext();
            var dbtanks = await _context.Tanks
                .OrderBy(r => r.Id)
                .Take(AllowedTanks)
                .ToListAsync();
            var is_sld_available = false;
            // Any loaded tank, enabled or not, whose ProbeType is in the listed set marks the site
            // as SLD-capable.
            foreach (var d in dbtanks)
                if (d.ProbeType == 18 || d.ProbeType == 12 || d.ProbeType == 13
                   || d.ProbeType == 20 || d.ProbeType == 15 || d.ProbeType == 14)
                {
                    is_sld_available = true;
                    break;
                }

            // MaglinkType 2 also marks the site as SLD-capable, whatever the probe types are.
            if(settings.Feature.MaglinkType == 2)
            {
                is_sld_available = true;
            }

            if (HardwareConfig.IsLxu)
            {
                int allowedDevice = 48;
                // The limit drops from 48 to 32 only when both Pnet statuses are 0 and IsPB1 and
                // IsPB2 are not both set.
                if ((detectionStatus.PnetStatus == 0) && (detectionStatus.Pnet2Status == 0))
                {
                    if (!HardwareConfig.IsPB1 || !HardwareConfig.IsPB2)
                    {
                        allowedDevice = 32;
                    }
                }
                if (AllowedTanks > allowedDevice)
                {
                    Logger.Log(LogSource.Atg, Logger.Level.Info, $"ATG: The number of tanks was limited from: {AllowedTanks} to: {allowedDevice} for Lxu");
                    AllowedTanks = allowedDevice;
                }
            }
            else if (is_sld_available)
            {
                if (AllowedTanks > 12)
                {
                    Logger.Log(LogSource.Atg, Logger.Level.Info, $"ATG: The number of tanks was limited from: {AllowedTanks} to: {12} for LxPlus");
                    AllowedTanks = 12;
                }
            }
            else if (AllowedTanks > 16)
            {
                Logger.Log(LogSource.Atg, Logger.Level.Info, $"ATG: The number of tanks was limited from: {AllowedTanks} to: {16}");
                AllowedTanks = 16;
            }

            int sld_counter = 0;
            int counter = 0;
            bool changed = false;

            int maxSLD;
            if (HardwareConfig.IsLxu)
            {
                maxSLD = 32;
            }
            else
            {
                // Lxu allows up to 32 tanks with leak test type 2; other hardware allows 6 when
                // SLD-capable and none otherwise.
                maxSLD = is_sld_available ? 6 : 0;
            }

            // Enabled tanks are counted in Id order, and any enabled tank past the cap is
            // disabled. With 16 allowed, enabled tanks 17 to 20 are switched off. The SLD check
            // below reads Enabled again, so a tank disabled here is not counted toward maxSLD.
            foreach (var dbtank in dbtanks)
            {
                if (dbtank.Enabled)
                {
                    counter++;
                    if (counter > AllowedTanks)
                    {
                        dbtank.Enabled = false;
                        Logger.Log(LogSource.Atg, Logger.Level.Info, $"ATG: Disable tank: {dbtank.TankNumber}");
                        changed = true;
                    }
                }
                if (dbtank.Enabled && dbtank.AutoLeakTestType == 2)
                {
                    sld_counter++;
                    if (sld_counter > maxSLD)
                    {
                        // Type 0 takes the tank out of the SLD count; on a non-SLD non-Lxu site
                        // maxSLD is 0, so every enabled tank with type 2 loses it.
                        dbtank.AutoLeakTestType = 0;
                        Logger.Log(LogSource.Atg, Logger.Level.Info, $"ATG: Disable SLD for tank: {dbtank.TankNumber}");
                        changed = true;
                    }
                }
            }

            // Runs after the caps so that group sizes count only tanks that are still enabled.
            foreach (var dbtank in dbtanks)
            {
                if (dbtank.Enabled)
                {
                    if (dbtank.Enabled && dbtank.AutoLeakTestType == 2)
                    {
                        if (dbtank.TankGroup != 0)
                        {
                            int fcounter = 0;
                            // Counts every enabled tank in the same nonzero group, including the
                            // current one, whatever its leak test type. A group of 4 enabled tanks
                            // gives 4, so each of its type 2 tanks is set to type 0.
                            foreach (var ftank in dbtanks)
                            {
                                if (ftank.Enabled)
                                {
                                    if (ftank.TankGroup == dbtank.TankGroup)
                                    {
                                        fcounter++;
                                    }
                                }
                            }
                            if (fcounter > 3)
                            {
                                dbtank.AutoLeakTestType = 0;
                                Logger.Log(LogSource.Atg, Logger.Level.Warning, $"ATG: Disable CSLD for tank: {dbtank.TankNumber} group: {dbtank.TankGroup}");
                                changed = true;
                            }
                        }
                    }
                }
            }

            if (changed)
            {
                // Save failures are only logged; the repository reload below runs even when the
                // save threw a caught exception.
                try
                {
                    await _context.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    Logger.Log(LogSource.Atg, Logger.Level.Info, "ATG: Limit Sqlite exception");
                }
                catch (SqliteException e)
                {
                    Logger.Log(LogSource.Atg, Logger.Level.Info, "ATG: Limit Sqlite exception " + e.Message);
                }
                Logger.Log(LogSource.Atg, Logger.Level.Info, "ReloadTanks - LimitTanksNumber()");
                atg.ConfigRepository().ReloadTanks();
            }
        }

        /// <summary>
        /// Acts on each pending update flag in a fixed order; blocks later in this method can act
        /// on flags set earlier in the same call.
        /// </summary>
        private async Task Synchronize()
        {
            // Settings, products and relay settings are loaded once and shared by the general
            // config block and the tank config block.
            if (updateConfig || updateTankConfigs)
            {
                Logger.Log(LogSource.Atg, Logger.Level.Info, "ATG: retrieve setup from db");
                var settings = await atg.ConfigRepository().GetSettingsAsync();
                shiftSettings.Shift1 = settings.Shift.Shift1;
                shiftSettings.Shift2 = settings.Shift.Shift2;
                shiftSettings.Shift3 = settings.Shift.Shift3;
                shiftSettings.Shift4 = settings.Shift.Shift4;
                shiftSettings.EndOfDay = settings.Shift.EndOfDay;
                // Setting this flag makes the scheduled open/close block near the end of this
                // method run during the same call.
                updateScheduledOpenClose = true;

                // Products are ordered by Key before mapping, so product labels follow key order.
                var dbproducts = await atg.DbContext().ProductTypes
                    .OrderBy(r => r.Key)
                    .ToListAsync();
                var products = atg.Mapper().Map<List<ProductTypeModel>>(dbproducts);
                var dbRelaysSettings = atg.DbContext().RelaysSettings.ToList();

                // Maps settings into the controller and manager structures and builds product
                // labels; tank setup below maps these labels into each tank.
                if (updateConfig)
                {
                    controllerData = atg.Mapper().Map<sValdelioControllerData>(settings);
                    managerData = atg.Mapper().Map<sManagerData>(settings);
                    productLabels.Label = atg.Mapper().Map<sProductLabel[]>(products);
                    ReadyToSendConfig = true;
                    updateConfig = false;

                    foreach (var protocol in settings.Protocol.PosProtocols)
                    {
                        // Only POS protocol ports of 1024 or higher get an outgoing firewall rule;
                        // lower ports are skipped.
                        if (protocol.Port >= 1024)
                        {
                            SecurityUtil.EnableFirewallOutputPort(protocol.Port);
                        }
                    }

                    if (settings.System.PnetLanPort >= 1024)
                    {
                        SecurityUtil.EnableFirewallUdpPort((int)settings.System.PnetLanPort);
                    }
                }

 
                if (updateTankConfigs)
                {
                    // Runs before tanks are read so that tanks it disabled, or whose leak test it
                    // removed, and its repository reload, are in place first.
                    await LimitTanksNumber(settings);
                    // NumberOfTanks takes the uncapped setting value; the cap applied inside
                    // LimitTanksNumber shows up only as tanks disabled in the database.
                    NumberOfTanks = (int)settings.Site.NumberOfTanks;

                    var dbtanks = await atg.ConfigRepository().GetDbTanksAsync();
                    dbtanks = dbtanks.OrderBy(t => t.Id).Take(NumberOfTanks).ToList();

                    // Collects keys of in-memory tanks that are absent from the first
                    // NumberOfTanks database tanks; key 0 is never listed.
                    removedTanks = new List<uint>();
                    foreach (var tank in TankList())
                    {
                        bool missing = true;
                        foreach (var dbtank in dbtanks)
                        {
                            if (dbtank.TankNumber == tank.Key)
                            {
                                missing = false;
                                break;
                            }
                        }
                        if (missing && tank.Key != 0)
                        {
                            removedTanks.Add(tank.Key);
                        }
                    }
                    var tankGroupIds = new List<uint>();
                    foreach (var dbtank in dbtanks)
                    {
                        var t = atg.Mapper().Map<sTankSetupData>(dbtank);
                        // The group order index is worked out against the whole selected tank
                        // list, not only the tanks mapped so far.
                        t.GroupOrderIdx = TankGroupUtil.TankGroupOrderIdx(t.Id, t.GroupId, dbtanks);
                        // Product labels, products and relay settings are mapped onto the same
                        // setup object in turn, each filling its own part.
                        atg.Mapper().Map(productLabels, t);
                        atg.Mapper().Map(products, t);
                        atg.Mapper().Map(dbRelaysSettings, t);
                        var alarms = atg.Mapper().Map<sTankAlarmsSetup>(dbtank);
                        if (settings.Site.FastDeliveryAlgorithm)
                            alarms.TankDeliveryAlgorithm = 1;
                        // The stored hysteresis is divided by 10, so 25 becomes 2.5.
                        alarms.LevelHysteresis = settings.System.AlarmHysteresis / 10.0;

                        var straptable = atg.Mapper().Map<sTankCorrectionTableSetup>(dbtank.Straptable);
                        // Strap table rows are sorted by level before being passed to the tank.
                        straptable.Table = straptable.Table.OrderBy(s => s.Level).ToArray();
                        straptable.TankId = (uint)dbtank.TankNumber!;
                        Tank((uint)dbtank.TankNumber!).Synchronize(t, alarms, straptable);

                        // An ungrouped enabled tank gets the key Id + 100 so it counts alone.
                        // Tanks 1 and 2 ungrouped (101, 102) plus tanks 3 and 4 in group 5 give 3
                        // distinct groups.
                        if (t.TankEnabled)
                        {
                            tankGroupIds.Add(t.GroupId == 0 ? t.Id + 100 : t.GroupId);
                        }
                    }

                    NumberOfTanksGrouped = tankGroupIds.Distinct().ToList().Count;
                    Logger.Log(LogSource.Atg, Logger.Level.Info, "Number of tanks groups " + NumberOfTanksGrouped );
                    updateTankConfigs = false;
                }
            }

            // Rebuilds the hose map and the dispenser and nozzle index offsets, then flags the
            // site config for sending.
            if (updateSiteConfig)
            {
                var dbhoses = await atg.DbContext().HoseMaps.ToListAsync();
                var hoses = atg.Mapper().Map<List<HoseMapModel>>(dbhoses);
                siteMapSetup.Hoses = atg.Mapper().Map<sSiteHoseSetup[]>(hoses);
                var settings = await (atg.ConfigRepository()).GetSettingsAsync();
                siteMapSetup.DispenserIndexOffset = settings.Site.DispenserIndexOffset;
                siteMapSetup.NozzleIndexOffset = settings.Site.NozzleIndexOffset;
                ReadyToSendSiteConfig = true;
                updateSiteConfig = false;
            }

            if (updateScheduledStaticTests)
            {
                // Merges rows with DeviceType 0 and Type 1 into the in-memory list by Id, creating
                // an entry for any new Id.
                var dbTests = await atg.DbContext().ScheduledTests.Where(r => r.DeviceType == 0 && r.Type == 1).ToListAsync();
                foreach (var dbTest in dbTests)
                {
                    var test = scheduledStaticTests.Where(t => t.Id == dbTest.Id).FirstOrDefault();
                    if (test == null)
                    {
                        test = new ScheduledTestModel();
                        scheduledStaticTests.Add(test);
                    }
                    atg.Mapper().Map(dbTest, test);
                }
                // Entries no longer in the database are kept in the list but have their Id set to
                // 0.
                foreach (var test in scheduledStaticTests)
                {
                    var dbTest = dbTests.Where(t => t.Id == test.Id).FirstOrDefault();
                    if (dbTest == null)
                    {
                        test.Id = 0;
                    }
                }
                ReadyToSendScheduledTests = true;
                updateScheduledStaticTests = false;
            }
            // Same merge as the static tests, for rows with DeviceType 4 and Type 3 and their own
            // list; both blocks raise the same send flag.
            if (updateScheduledLldTests)
            {
                var dbTests = await atg.DbContext().ScheduledTests.Where(r => r.DeviceType == 4 && r.Type == 3).ToListAsync();
                foreach (var dbTest in dbTests)
                {
                    var test = scheduledLldTests.Where(t => t.Id == dbTest.Id).FirstOrDefault();
                    if (test == null)
                    {
                        test = new ScheduledTestModel();
                        scheduledLldTests.Add(test);
                    }
                    atg.Mapper().Map(dbTest, test);
                }
                foreach (var test in scheduledLldTests)
                {
                    var dbTest = dbTests.Where(t => t.Id == test.Id).FirstOrDefault();
                    if (dbTest == null)
                    {
                        test.Id = 0;
                    }
                }
                ReadyToSendScheduledTests = true;
                updateScheduledLldTests = false;
            }
            // Both this block and the next load the same ScheduledOpenClose settings but raise
            // different send flags.
            if (updateOpenClose)
            {
                var settings = await (atg.ConfigRepository()).GetSettingsAsync();
                ScheduledOpenCloseSettings = settings.ScheduledOpenClose;

                ReadyToSendOpenClose = true;
                updateOpenClose = false;
            }

            if (updateScheduledOpenClose)
            {
                var settings = await (atg.ConfigRepository()).GetSettingsAsync();
                ScheduledOpenCloseSettings = settings.ScheduledOpenClose;

                ReadyToSendScheduledOpenClose = true;
                updateScheduledOpenClose = false;
            }

            if(updateLicense)
            {
                var settings = await atg.ConfigRepository().GetSettingsAsync();

                // Only the license length is logged; the license itself is copied for the
                // feature-set request.
                Logger.Log(LogSource.Atg, Logger.Level.Info, $"License in db, send to controller size:{settings.System.License.Length}");
                controllerFeatureSetData = settings.System.License;
                ReadyToSendControllerFeatureSetRequest = true;
                updateLicense = false;
            }

            if (rebootSystem == true)
            {
                // A reboot result of zero or below is treated as failure and is only logged.
                int rebootResult = await AppCommandFile.Reboot();
                if (rebootResult <= 0)
                    Logger.Log(LogSource.Atg, Logger.Level.Info, "Cannot reboot the system on POS request");
            }
        }

        /// <summary>
        /// Inserts one measurement and returns the Id the context gives it on save; if a caught
        /// exception stops the save, the Id stays at its mapped value.
        /// </summary>
        private async Task<long> SaveTankInventoryToDb(MeasurementModel measurement)
        {

            var dbMeasurement = atg.Mapper().Map<Measurements>(measurement);
            var _context = atg.DbContext();
            _context.Add(dbMeasurement);
            try
            {
                Logger.Log(LogSource.Atg, Logger.Level.Info, $"save measurement for tank {dbMeasurement.TankId}: {JsonSerializer.Serialize(measurement)}");
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
            }
            catch (SqliteException e)
            {
                Logger.Log(LogSource.Atg, Logger.Level.Info, "Sqlite exception " + e.Message);
            }
            return dbMeasurement.Id;
        }

        /// <summary>
        /// Builds an alarm row from the tank's current data, overlays the tank's alarm state, and
        /// inserts it.
        /// </summary>
        private async Task<long> SaveTankAlarmToDb(long tankNumber)
        {
            var _context = atg.DbContext();
            var tankData = GetTankData((uint)tankNumber);
            var alarmModel = atg.Mapper().Map<TankAlarmModel>(tankData);
            var tank = Tank((uint)tankNumber);
            atg.Mapper().Map(tank.TankAlarm, alarmModel);
            // The Overstep value is stored as the sudden loss amount when the sudden-loss bit is
            // in either the last set or the last cleared status.
            if (((tank.TankAlarm.LastSetEx & DeviceConstants.DeviceStatusSuddenLoss) != DeviceConstants.DeviceStatusOK) ||
                ((tank.TankAlarm.LastClearEx & DeviceConstants.DeviceStatusSuddenLoss) != DeviceConstants.DeviceStatusOK))
            {
                alarmModel.SuddenLoss = tank.TankAlarm.Overstep;
            }
            // Density readings are stored only when the density-range bit is set in the current
            // alarm status.
            if ((tank.TankAlarm.AlarmStatusEx & TankConstants.ProbeStatusDensityRange) != DeviceConstants.DeviceStatusOK)
            {
                alarmModel.Density = tankData.MeasureDens;
                alarmModel.DensityComp = tankData.MeasureDensComp;
            }
            alarmModel.TankNumber = tankNumber;
            var dbTankAlarm = atg.Mapper().Map<TankAlarms>(alarmModel);
            _context.Add(dbTankAlarm);
            try
            {
                string s = $"save alarms for tank {dbTankAlarm.TankNumber}: {dbTankAlarm.ProbeStatus} {dbTankAlarm.ProbeStatus2} {dbTankAlarm.ProbeStatus3} {dbTankAlarm.AckStatus}";
                Logger.Log(LogSource.Atg, Logger.Level.Info, s);
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
            }
            catch (SqliteException e)
            {
                Logger.Log(LogSource.Atg, Logger.Level.Info, "Sqlite exception " + e.Message);
            }
            Logger.Log(LogSource.Atg, Logger.Level.Info, "ReloadTanks - SaveTankAlarmToDb()");
            // The tank repository is reloaded after each alarm save, even if the save threw a
            // caught exception.
            atg.ConfigRepository().ReloadTanks();
            return dbTankAlarm.Id;
        }

        /// <summary>
        /// Replaces the Detections table with the given devices plus the stored devices of every
        /// other device server, then refreshes the in-memory device list.
        /// </summary>
        private async Task<long> SaveDetectedDevicesToDb(List<DetectionModel> devices, uint deviceServer)
        {
            var _context = atg.DbContext();

            // Rows from other servers are read before the table is cleared, so they survive the
            // rewrite; rows from this server are replaced by the incoming list.
            var receivedDevice = await _context.Detections.Where(r => r.DeviceServer != deviceServer).ToListAsync();
            var dbreceivedDevice = atg.Mapper().Map<List<DetectionModel>>(receivedDevice);

            Logger.Log(LogSource.Atg, Logger.Level.Info, $"save {devices.Count} detected devices -> {deviceServer}");

            // The removal and the inserts are committed together in the single SaveChangesAsync
            // below.
            _context.Detections.RemoveRange(_context.Detections);
            foreach (var localDevice in dbreceivedDevice)
            {
                // The other servers' devices are appended to the caller's list, so the caller sees
                // the list grow.
                devices.Add(localDevice);
            }

            var dbDevices = atg.Mapper().Map<List<Detections>>(devices);
            _context.AddRange(dbDevices);
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
            }
            catch (DbUpdateException e)
            {
                Logger.Log(LogSource.Atg, Logger.Level.Info, "device db update exception " + e.Message);
            }
            catch (SqliteException e)
            {
                Logger.Log(LogSource.Atg, Logger.Level.Info, "device Sqlite exception " + e.Message);
            }

            // The device list is reread from the database after the save, sorted by device and
            // then serial, so it shows what was actually stored.
            var dbDevicesRead = await _context.Detections
                .OrderBy(r => r.Device)
                .ThenBy(r => r.Serial)
                .ToListAsync();

            // The in-memory list is swapped under a lock on this manager, so code locking the same
            // object never sees it half rebuilt.
            lock (this)
            {
                detectionDevices.Clear();
                detectionDevices = atg.Mapper().Map<List<DetectionModel>>(dbDevicesRead);
            }
            // The count includes the appended devices; 3 received plus 2 stored from other servers
            // returns 5.
            return devices.Count;
        }

        /// <summary>
        /// Wraps the tank's setup in a send notification for creating a logical tank; it only
        /// builds the notification, and sending it is left to the caller.
        /// </summary>
        private Valdelio.AtgNotification.Notification CreateTank(cTank tank)
        {
            Logger.Log(LogSource.Atg, Logger.Level.Info, $"ATG: create tank id:{tank.Setup.Id} adr:{tank.Setup.Address} in AtgLib");
            var notification = new Valdelio.AtgNotification.Notification<sTankSetupData>(NotificationDispatchType.Send, eNotifierId.NID_CREATE_LOGICAL_TANK, tank.Setup);
            return notification;
        }
    }
}
