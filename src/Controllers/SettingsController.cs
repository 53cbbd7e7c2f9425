/*
 * Serves the site configuration HTTP API under api/v1: reading and writing named settings groups,
 * applying settings by stopping the running controller process, listing lookup data, and reading
 * and writing relay settings. Settings groups go through the configuration repository held by the
 * base class. GET loads the whole settings object and returns one group. POST builds a fresh
 * SettingsModel, fills only the posted group from the JSON body, saves it, asks the matching
 * service to reload, then updates the running timestamp. Relay rows are read and written through
 * the database context and checked against relay counts stored in the site settings.
 */
using AutoMapper;
using FluentFTP;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Results;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Quartz;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.AspNetCore.Authorization;

namespace Valdelio.Controllers;

/// <summary>
/// The class-level Authorize needs an authenticated user, and most actions add CustomAuthorizeApi
/// on top. GetCustomerInfo opts out with AllowAnonymous.
/// </summary>
[Authorize]
[ApiController]
[Route("api/v1")]
public class SettingsController : LxControllerBase
{
    /// <summary>
    /// Used directly only for the RelaysSettings table. Every other setting goes through
    /// _configRepository, which the base class keeps.
    /// </summary>
    private readonly DataContext _context;
    /// <summary>
    /// Besides the Update*Config reload calls made after saves, this service also supplies the
    /// AutoMapper instance used to convert relay rows to and from RelaySettingsModel.
    /// </summary>
    private readonly AtgService _atgService;
    private readonly EltanoService _eltanoService;
    private readonly AnywhereService _anywhereService;
    private readonly IConfiguration _config;

    /// <summary>
    /// The configuration repository is passed to the base constructor. The actions read it back as
    /// _configRepository.
    /// </summary>
    public SettingsController(DataContext context, AtgService atgService, EltanoService eltanoService,
        AnywhereService anywhereService, IConfigurationRepository configRepository, IConfiguration config) : base(configRepository)
    {
        _context = context;
        _atgService = atgService;
        _eltanoService = eltanoService;
        _anywhereService = anywhereService;
        _config = config;
    }

    /// <summary>
    /// Returns the System group, the same data as GET Settings/SystemSettings. The group argument
    /// does not change the result.
    /// </summary>
    [CustomAuthorizeApi]
    [HttpGet("get_parameters")]
    public async Task<ActionResult> GetParameters(string group)
    {
        var settings = await _configRepository.GetSettingsAsync();

        return Ok(settings.System);
    }

    /// <summary>
    /// Returns certain configuration data of the site.
    /// Does not require authorisation. In an emergency situation it's quite benign data.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("get_customer_info")]
    public async Task<ActionResult> GetCustomerInfo()
    {
        var settings = await _configRepository.GetSettingsAsync();
        // Uses the server's local clock. The date sent to the client is built from this single
        // reading.
        var currentDate = DateTime.Now;
        // Month and day are zero-padded to two digits, so month 3 and day 7 give the form
        // YYYY-03-07. CustomerId is sent as a string.
        return Ok(new
        {
            SiteName = settings.Site.SiteName,
            CustomerId = settings.Site.CustomerId.ToString(),
            UseDailyPasswords = settings.Site.UseDailyPasswords,
            CurrentServerTime = $"{currentDate.Year}-{currentDate.Month.ToString().PadLeft(2, '0')}-{currentDate.Day.ToString().PadLeft(2, '0')}"
        });
    }

    [CustomAuthorizeApi]
    [HttpGet("[controller]/{group}")]
    public async Task<ActionResult> GetSettings(string group)
    {
        // The group names below are matched exactly, including case. Any other value falls through
        // to the BadRequest at the end.
        var settings = await _configRepository.GetSettingsAsync();
        if (group == "SiteInfo")
        {
            // The hardware limits and controller type are written onto the loaded Site object
            // before it is returned. The client therefore sees the current HardwareConfig values,
            // not stored ones.
            settings.Site.MaxTanks = HardwareConfig.MaxLxTanks;
            settings.Site.MaxCsldTanks = HardwareConfig.MaxLxSldTanks;
            settings.Site.MaglinkType = (int)HardwareConfig.LxType;
            return Ok(settings.Site);
        }

        if (group == "Eltano")
        {
            // Eltano, SMTP and IFSF settings are returned through SafeClone rather than as the
            // stored object.
            var eltano = settings.Eltano.SafeClone();
            return Ok(eltano);
        }

        if (group == "Anywhere")
        {
            var anywhere = settings.Anywhere;
            return Ok(anywhere);
        }

        if (group == "Shifts")
        {
            return Ok(settings.Shift);
        }

        if (group == "ScheduledOpenClose")
        {
            // On read, any open or close time above 1440 is reported as -1. The POST branch for
            // this group clamps such values to 1440 instead, so values it saves are never
            // rewritten here. For example, a stored 1500 comes back as -1.
            settings.ScheduledOpenClose.OpenTime = settings.ScheduledOpenClose.OpenTime > 1440 ? -1 : settings.ScheduledOpenClose.OpenTime;
            settings.ScheduledOpenClose.CloseTime = settings.ScheduledOpenClose.CloseTime > 1440 ? -1 : settings.ScheduledOpenClose.CloseTime;
            // Any nonzero stored state is reported as 1, so the client only ever sees 0 or 1.
            settings.ScheduledOpenClose.SiteOpen = settings.ScheduledOpenClose.SiteOpen != 0 ? 1 : 0;
            return Ok(settings.ScheduledOpenClose);
        }

        if (group == "ConsoleSettings")
        {
            return Ok(new { passwordTimeout = settings.Console.PasswordTimeout });
        }

        if (group == "Features")
        {
            return Ok(settings.Feature);
        }

        if (group == "SystemProtocols")
        {
            return Ok(settings.Protocol);
        }

        if (group == "SystemSettings")
        {
            return Ok(settings.System);
        }

        if (group == "SMTPSettings")
        {
            return Ok(settings.Smtp.SafeClone());
        }

        if (group == "IFSFSettings")
        {
            return Ok(settings.Ifsf.SafeClone());
        }

        if (group == "Dipswitches")
        {
            return Ok(settings.Dipswitches);
        }

        // Returns the bare IsApplyNeeded flag rather than a settings object. PostApplySettings is
        // the action that calls SettingsApplied on the repository.
        if (group == "apply_needed")
        {
            return Ok(settings.IsApplyNeeded);
        }

        if (group == "DataRetention")
        {
            return Ok(settings.DataRetention);
        }

        // Unknown group names get a 400 with an error model rather than a 404.
        return BadRequest(new ErrorModel<string>("Unknown settings"));
    }

    [CustomAuthorizeApi]
    [HttpPost("[controller]/{group}")]
    public async Task<ActionResult> PostSettings(string group, [FromBody] JsonElement body)
    {
        // Starts empty. Each branch fills only its own group on this object before passing it to
        // SetSettingsAsync.
        var newSettings = new SettingsModel();

        if (group == "SiteInfo")
        {
            // The role claim is parsed as an integer. If the claim is missing or not numeric,
            // TryParse leaves userRole at 0.
            var role = User.FindFirst(System.Security.Claims.ClaimTypes.Role)?.Value;
            int userRole;
            _ = int.TryParse(role, out userRole);

            // The stored settings are loaded first. Fields the client may not change are copied
            // from them, and the old relay counts are kept for the comparison after saving.
            var settings = await _configRepository.GetSettingsAsync();
            var oldExternalRelays = settings.Site.ExternalRelays;
            var oldExternalOM4Relays = settings.Site.ExternalOM4Relays;
            var oldExternalOM4Relays2 = settings.Site.ExternalOM4Relays2;
            newSettings.Site = new SiteSettingsModel();
            // GetProperty throws when a property is absent, and the typed getters throw on the
            // wrong JSON kind. Every read happens before SetSettingsAsync, so a malformed body
            // fails the request without saving anything.
            newSettings.Site.NumberOfTanks = body.GetProperty("tanksNumber").GetInt32();
            newSettings.Site.NumberOfSensors = body.GetProperty("sensorsNumber").GetInt32();
            // The LLD count, nozzle counts and both sets of index offsets are not accepted from
            // the body. They always keep their stored values.
            newSettings.Site.NumberOfLlds = settings.Site.NumberOfLlds;
            newSettings.Site.SiteName = body.GetProperty("name").GetString();
            // Only a caller whose role number equals AccessLevel.Vendor can change the console
            // serial. For everyone else, any consoleSerial sent is ignored.
            if (userRole == (int)AccessLevel.Vendor)
            {
                newSettings.Site.ConsoleSerial = body.GetProperty("consoleSerial").GetString();

            }
            else
            {
                newSettings.Site.ConsoleSerial = settings.Site.ConsoleSerial;
            }
            newSettings.Site.FastDeliveryAlgorithm = body.GetProperty("fastDeliveryAlgorithm").GetBoolean();
            newSettings.Site.NumberOfDispensers = body.GetProperty("dispensersNumber").GetInt32();
            newSettings.Site.NumberOfNozzles = settings.Site.NumberOfNozzles;
            newSettings.Site.DispenserIndexOffset = settings.Site.DispenserIndexOffset;
            newSettings.Site.NozzleIndexOffset = settings.Site.NozzleIndexOffset;
            newSettings.Site.NumberOfDispensers2 = body.GetProperty("dispensersNumber2").GetInt32();
            newSettings.Site.NumberOfNozzles2 = settings.Site.NumberOfNozzles2;
            newSettings.Site.DispenserIndexOffset2 = settings.Site.DispenserIndexOffset2;
            newSettings.Site.NozzleIndexOffset2 = settings.Site.NozzleIndexOffset2;
            newSettings.Site.Header1 = body.GetProperty("header1").GetString();
            newSettings.Site.Header2 = body.GetProperty("header2").GetString();
            newSettings.Site.Header3 = body.GetProperty("header3").GetString();
            newSettings.Site.OptionalCard = body.GetProperty("optionalCard").GetInt32();
            newSettings.Site.ExternalRelays = body.GetProperty("externalRelays").GetInt32();
            newSettings.Site.ExternalOM4Relays = body.GetProperty("externalOM4Relays").GetInt32();
            newSettings.Site.ExternalOM4Relays2 = body.GetProperty("externalOM4Relays2").GetInt32();
            newSettings.Site.CustomerId = body.GetProperty("customerId").GetInt32();
            newSettings.Site.UseDailyPasswords = body.GetProperty("useDailyPasswords").GetBoolean();

            await _configRepository.SetSettingsAsync(newSettings);

            // When any of the three relay counts changes, the action, tank, line and sensor
            // configurations are reloaded. The relay count decides how many relays
            // GetRelaysSettings lists and which numbers SetRelaysSettings accepts. For example,
            // changing ExternalRelays from 2 to 4 triggers the reload, while resending 2 does not.
            if (oldExternalRelays != newSettings.Site.ExternalRelays || oldExternalOM4Relays != newSettings.Site.ExternalOM4Relays || oldExternalOM4Relays2 != newSettings.Site.ExternalOM4Relays2)
            {
                _atgService.UpdateActionConfig();
                _atgService.UpdateTankConfig();
                _atgService.UpdateLineConfig();
                _atgService.UpdateSensorConfig();
            }

            // The controller configuration is reloaded on every SiteInfo save, whether or not the
            // relay counts changed.
            _atgService.UpdateControllerConfig();

            await UpdateRunningTimestamp();

            // Runs after the save and the timestamp update, so the Anywhere service is asked to
            // send settings that are already stored.
            _anywhereService.SendSettingsRequest();

            return Ok(new SuccessModel<string>("SiteInfo saved successfully"));
        }

        if (group == "Eltano")
        {
            var settings = await _configRepository.GetSettingsAsync();

            // An empty or null password in the body keeps the stored password. This lets a client
            // resend the form without knowing the current password.
            var newEltanoPassword = body.GetProperty("password").GetString() ?? "";

            newSettings.Eltano = new EltanoSettingsModel();
            newSettings.Eltano.Server = body.GetProperty("server").GetString();
            newSettings.Eltano.Folder = body.GetProperty("folder").GetString();
            newSettings.Eltano.User = body.GetProperty("user").GetString();
            newSettings.Eltano.Password = (newEltanoPassword.Length > 0) ? newEltanoPassword : settings.Eltano.Password;
            newSettings.Eltano.Id = body.GetProperty("id").GetString();
            newSettings.Eltano.Port = body.GetProperty("port").GetInt32();
            newSettings.Eltano.UploadInterval = body.GetProperty("uploadInterval").GetInt32();
            newSettings.Eltano.EnableSsl = body.GetProperty("enableSSL").GetBoolean();
            newSettings.Eltano.TransferMode = body.GetProperty("transferMode").GetInt32();

            await _configRepository.SetSettingsAsync(newSettings);
            // Runs after the save so the Eltano service reloads the values just written.
            _eltanoService.UpdateConfig();

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("Eltano saved successfully"));
        }

        if (group == "Anywhere")
        {
            var settings = await _configRepository.GetSettingsAsync();

            newSettings.Anywhere = new AnywhereSettingsModel();
            // Negative values are raised to 0. Other values, including ones above 1, are stored as
            // sent.
            var enabled = body.GetProperty("enabled").GetInt32();
            if (enabled < 0)
            {
                enabled = 0;
            }
            newSettings.Anywhere.Enabled = enabled;
            // Hub, scope and key are never taken from the body. They are always copied from the
            // stored Anywhere settings.
            newSettings.Anywhere.Hub = settings.Anywhere.Hub;
            newSettings.Anywhere.Scope = settings.Anywhere.Scope;
            newSettings.Anywhere.Key = settings.Anywhere.Key;

            await _configRepository.SetSettingsAsync(newSettings);
            _anywhereService.UpdateConfig();

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("Anywhere saved successfully"));
        }

        if (group == "AnywhereReset")
        {
            var settings = await _configRepository.GetSettingsAsync();


            // Builds the same model as the Anywhere branch. The difference is the
            // ResetAnywhereSettings call after the save.
            newSettings.Anywhere = new AnywhereSettingsModel();
            var enabled = body.GetProperty("enabled").GetInt32();
            if (enabled < 0)
            {
                enabled = 0;
            }
            newSettings.Anywhere.Enabled = enabled;
            newSettings.Anywhere.Hub = settings.Anywhere.Hub;
            newSettings.Anywhere.Scope = settings.Anywhere.Scope;
            newSettings.Anywhere.Key = settings.Anywhere.Key;

            await _configRepository.SetSettingsAsync(newSettings);
            // Runs after SetSettingsAsync has written the enabled flag and the copied hub, scope
            // and key. The Anywhere service reloads only after the reset has finished.
            await _configRepository.ResetAnywhereSettings();
            _anywhereService.UpdateConfig();

            await UpdateRunningTimestamp();
            
            return Ok(new SuccessModel<string>("Anywhere reseted successfully"));
        }

        if (group == "Shifts")
        {
            // Four shift slots and an end-of-day value. Any slot missing from the body starts at
            // -1.
            var times = new int[4];
            var endOfDay = -1;

            for (int i = 0; i < 4; ++i)
            {
                times[i] = -1;
                // Shift properties are optional, named shift1 to shift4. A present one must still
                // be a JSON number, or GetInt32 throws.
                if (body.TryGetProperty($"shift{i + 1}", out var shiftValue))
                {
                    times[i] = shiftValue.GetInt32();
                }
                // Negatives become -1 and values above 1440 become 1440. For example, 1500 is
                // stored as 1440, -7 as -1, and 600 unchanged.
                times[i] = (times[i] < 0) ? -1 : ((times[i] > 1440) ? 1440 : times[i]);
            }
            if (body.TryGetProperty("endOfDay", out var endOfDayValue))
            {
                endOfDay = endOfDayValue.GetInt32();
            }
            // Unlike the shifts, an out-of-range or missing endOfDay becomes 1441 rather than -1
            // or 1440. For example, -1 gives 1441, 1441 stays 1441, and 1200 stays 1200.
            endOfDay = (endOfDay < 0) ? 1441 : ((endOfDay > 1440) ? 1441 : endOfDay);

            newSettings.Shift = new ShiftSettingsModel();
            newSettings.Shift.Shift1 = times[0];
            newSettings.Shift.Shift2 = times[1];
            newSettings.Shift.Shift3 = times[2];
            newSettings.Shift.Shift4 = times[3];
            newSettings.Shift.EndOfDay = endOfDay;
            await _configRepository.SetSettingsAsync(newSettings);
            // Only the tank configuration is reloaded after a shift change.
            _atgService.UpdateTankConfig();

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("Shifts setup saved successfully"));
        }

        if (group == "ScheduledOpenClose")
        {
            newSettings.ScheduledOpenClose = new ScheduledOpenCloseSettingsModel();
            newSettings.ScheduledOpenClose.OpenTime = body.GetProperty("openTime").GetInt32();
            // Same clamp as the shifts: negatives become -1 and values above 1440 become 1440. The
            // close time below is treated the same way. DaysOfWeek is stored unvalidated.
            newSettings.ScheduledOpenClose.OpenTime = (newSettings.ScheduledOpenClose.OpenTime < 0) ? -1 : ((newSettings.ScheduledOpenClose.OpenTime > 1440) ? 1440 : newSettings.ScheduledOpenClose.OpenTime);
            newSettings.ScheduledOpenClose.CloseTime = body.GetProperty("closeTime").GetInt32();
            newSettings.ScheduledOpenClose.CloseTime = (newSettings.ScheduledOpenClose.CloseTime < 0) ? -1 : ((newSettings.ScheduledOpenClose.CloseTime > 1440) ? 1440 : newSettings.ScheduledOpenClose.CloseTime);
            newSettings.ScheduledOpenClose.DaysOfWeek = body.GetProperty("daysOfWeek").GetInt32();
            newSettings.ScheduledOpenClose.SiteOpen = body.GetProperty("siteOpen").GetInt32();
            // Any nonzero state is stored as 1, matching what the GET branch reports.
            newSettings.ScheduledOpenClose.SiteOpen = (newSettings.ScheduledOpenClose.SiteOpen != 0) ? 1 : 0;
            Logger.Log((uint)Logger.DebugMask.API, Logger.Level.Info, $"API: ScheduledOpenClose. Open {newSettings.ScheduledOpenClose.OpenTime} close {newSettings.ScheduledOpenClose.CloseTime}, days {newSettings.ScheduledOpenClose.DaysOfWeek}, state {newSettings.ScheduledOpenClose.SiteOpen}");
            await _configRepository.SetSettingsAsync(newSettings);

            // Reloaded after the save so the scheduled open and close uses the new times.
            _atgService.UpdateScheduledOpenCloseSite();

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("Open/Close setup saved successfully"));
        }

        if (group == "ConsoleSettings")
        {
            var settings = await _configRepository.GetSettingsAsync();

            // An empty password keeps the stored console password. PasswordTimeout is always taken
            // from the body.
            var newPassword = body.GetProperty("password").GetString() ?? "";

            newSettings.Console = new ConsoleSettingsModel();
            newSettings.Console.Password = (newPassword.Length > 0) ? newPassword : settings.Console.Password;
            newSettings.Console.PasswordTimeout = body.GetProperty("passwordTimeout").GetInt32();
            await _configRepository.SetSettingsAsync(newSettings);

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("ConsoleSettings saved successfully"));
        }

        if (group == "SystemProtocols")
        {
            // posProtocols is the only required property for this group. Without it nothing is
            // saved and the branch returns 404.
            if (body.TryGetProperty("posProtocols", out var posProtocols))
            {
                newSettings.Protocol = new ProtocolSettingsModel();

                // Every top-level protocol field is optional. A field missing from the body is
                // left at whatever value a new ProtocolSettingsModel holds, not the stored value.
                if (body.TryGetProperty("printer", out var printer))
                {
                    newSettings.Protocol.Printer = printer.GetInt32();
                }

                if (body.TryGetProperty("defaultLeakThreshold", out var defaultLeakThreshold))
                {
                    newSettings.Protocol.DefaultLeakThreshold = defaultLeakThreshold.GetInt32();
                }

                if (body.TryGetProperty("enableGilbarcoSetCommands", out var enableGilbarcoSetCommands))
                {
                    newSettings.Protocol.EnableGilbarcoSetCommands = enableGilbarcoSetCommands.GetBoolean();
                }

                if (body.TryGetProperty("gilbarcoInvalidDataFill", out var gilbarcoInvalidDataFill))
                {
                    newSettings.Protocol.GilbarcoInvalidDataFill = gilbarcoInvalidDataFill.GetInt32();
                }

                if (body.TryGetProperty("posOverfillAlarm", out var posOverfillAlarm))
                {
                    newSettings.Protocol.PosOverfillAlarm = posOverfillAlarm.GetBoolean();
                }

                if (body.TryGetProperty("printerCut", out var printerCut))
                {
                    newSettings.Protocol.PrinterCut = printerCut.GetBoolean();
                }
                
                // Each array element becomes a PosProtocol. Fields missing from an element keep
                // the model's initial values.
                foreach (var protocol in posProtocols.EnumerateArray().ToList())
                {
                    var newProtocol = new PosProtocol();

                    if (protocol.TryGetProperty("pos", out var posId))
                    {
                        newProtocol.Pos = posId.GetInt32();
                    }

                    if (protocol.TryGetProperty("port", out var port))
                    {
                        newProtocol.Port = port.GetInt32();
                    }

                    if (protocol.TryGetProperty("protocol", out var portProtocol))
                    {
                        newProtocol.Protocol = portProtocol.GetInt32();
                    }

                    if (protocol.TryGetProperty("acr", out var acr))
                    {
                        newProtocol.Acr = acr.GetInt32();
                    }

                    if (protocol.TryGetProperty("unitSet", out var unitSet))
                    {
                        newProtocol.UnitSet = unitSet.GetInt32();
                    }

                    // The serial configuration is set only when all four of baud rate, parity,
                    // data bit and stop bit are present. It is stored as one comma-separated
                    // string, for example 9600, "N", 8, 1 becomes "9600,N,8,1".
                    if (protocol.TryGetProperty("baudRate", out var baudRate) &&
                        protocol.TryGetProperty("parity", out var parity) &&
                        protocol.TryGetProperty("dataBit", out var dataBit) &&
                        protocol.TryGetProperty("stopBit", out var stopBit))
                    {
                        newProtocol.Configuration = $"{baudRate.GetInt32()},{parity.GetString()},{dataBit.GetInt32()},{stopBit.GetInt32()}";
                    }

                    if (protocol.TryGetProperty("securityCode", out var securityCode))
                    {
                        newProtocol.SecurityCode = securityCode.GetString();
                    }

                    // Only entries whose pos is 1, 2 or 3 are kept. Entries with another value or
                    // no pos are dropped without an error.
                    if (newProtocol.Pos >= 1 && newProtocol.Pos <= 3)
                    {
                        newSettings.Protocol.PosProtocols.Add(newProtocol);
                    }
                }

                // Modbus fields are optional and each is copied only when present in the modbus
                // object.
                if (body.TryGetProperty("modbus", out var modbus))
                {
                    if (modbus.TryGetProperty("type", out var type))
                    {
                        newSettings.Protocol.Modbus.Type = type.GetInt32();
                    }

                    if (modbus.TryGetProperty("modbusId", out var modbusId))
                    {
                        newSettings.Protocol.Modbus.ModbusId = modbusId.GetInt32();
                    }

                    if (modbus.TryGetProperty("baudRate", out var baudRate))
                    {
                        newSettings.Protocol.Modbus.BaudRate = baudRate.GetInt32();
                    }

                    if (modbus.TryGetProperty("stopBit", out var stopBit))
                    {
                        newSettings.Protocol.Modbus.StopBit = stopBit.GetInt32();
                    }
                    
                    if (modbus.TryGetProperty("parity", out var parity))
                    {
                        newSettings.Protocol.Modbus.Parity = parity.GetString();
                    }

                    if (modbus.TryGetProperty("unitSet", out var unitSet))
                    {
                        newSettings.Protocol.Modbus.UnitSet = unitSet.GetInt32();
                    }
                }

                await _configRepository.SetSettingsAsync(newSettings);

                // The controller configuration is reloaded so the running system picks up the new
                // POS and Modbus protocol settings.
                _atgService.UpdateControllerConfig();

                await UpdateRunningTimestamp();

                return Ok(new SuccessModel<string>("SystemProtocols saved successfully"));

            }
            // Reached only when the body has no posProtocols property.
            return NotFound(new ErrorModel<string>("Invalid SystemProtocols settings"));
        }

        if (group == "SystemSettings")
        {
            var settings = await _configRepository.GetSettingsAsync();

            // This branch edits the loaded System object instead of creating a new one. Optional
            // fields missing from the body, alarmDuration and temperatureUnit, keep their stored
            // values.
            newSettings.System = settings.System;

            
            if (body.TryGetProperty("alarmDuration", out var alarmDuration))
            {
                newSettings.System.AlarmDuration = alarmDuration.GetInt32();
            }

            // These properties are required. A missing one throws before the save, so nothing is
            // stored.
            newSettings.System.AlarmHysteresis = body.GetProperty("alarmHysteresisLevel").GetDouble();
            newSettings.System.DateFormat = body.GetProperty("dateFormat").GetString();
            newSettings.System.Language = body.GetProperty("language").GetInt32();
            newSettings.System.LevelUnit = body.GetProperty("levelUnit").GetInt32();
            newSettings.System.StaticLeakageThreshold = body.GetProperty("staticLeakageThreshold").GetDouble();
            newSettings.System.Temperature = body.GetProperty("temperature").GetInt32();
            // The reference temperature is always set to the same value as the temperature.
            newSettings.System.ReferenceTemperature = newSettings.System.Temperature;
            if (body.TryGetProperty("temperatureUnit", out var temperatureUnit))
            {
                // A temperature unit of 0 is stored as 1. Any other number is stored as sent.
                newSettings.System.TemperatureUnit = (temperatureUnit.GetInt32() == 0) ? 1 : temperatureUnit.GetInt32();
            }
            newSettings.System.VolumeUnit = body.GetProperty("volumeUnit").GetInt32();
            newSettings.System.TimeZone = body.GetProperty("timeZone").GetString();
            newSettings.System.BlankDoor = body.GetProperty("blankDoor").GetBoolean();
            newSettings.System.PnetLanPort = body.GetProperty("pnetLanPort").GetInt32();

            await _configRepository.SetSettingsAsync(newSettings);
            
            // System settings affect the controller, tank and action configurations, so all three
            // are reloaded.
            _atgService.UpdateControllerConfig();
            _atgService.UpdateTankConfig();
            _atgService.UpdateActionConfig();

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("New SystemSettings saved successfully"));
        }

        if (group == "SMTPSettings")
        {
            var settings = await _configRepository.GetSettingsAsync();

            newSettings.Smtp = new SmtpSettingsModel();
            newSettings.Smtp.EmailSender = body.GetProperty("emailSender").GetString();
            newSettings.Smtp.Server = body.GetProperty("server").GetString();
            // Null user is stored as an empty string. As in the other groups, an empty or null
            // SMTP password keeps the stored one.
            newSettings.Smtp.User = body.GetProperty("user").GetString() ?? "";
            var newSmtpPassword = body.GetProperty("password").GetString() ?? "";
            newSettings.Smtp.Password = (newSmtpPassword.Length > 0) ? newSmtpPassword : settings.Smtp.Password;
            newSettings.Smtp.Port = body.GetProperty("port").GetInt32();
            newSettings.Smtp.EnableSsl = body.GetProperty("enableSSL").GetBoolean();
            newSettings.Smtp.EnableCredentials = body.GetProperty("enableCredentials").GetBoolean();

            await _configRepository.SetSettingsAsync(newSettings);

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("New SMTP Settings saved successfully"));
        }

        if (group == "IFSFSettings")
        {
            var settings = await _configRepository.GetSettingsAsync();

            // An empty or null IFSF password keeps the stored one, the same as for the Eltano,
            // console and SMTP passwords.
            var newIfsfPassword = body.GetProperty("password").GetString() ?? "";

            newSettings.Ifsf = new IfsfSettingsModel();
            newSettings.Ifsf.TlgModel = body.GetProperty("tlgModel").GetString();
            newSettings.Ifsf.TlgType = body.GetProperty("tlgType").GetString();
            newSettings.Ifsf.TlgSerial = body.GetProperty("tlgSerial").GetString();
            newSettings.Ifsf.Password = (newIfsfPassword.Length > 0) ? newIfsfPassword : settings.Ifsf.Password;
            newSettings.Ifsf.CountryCode = body.GetProperty("countryCode").GetString();
            newSettings.Ifsf.Node = body.GetProperty("node").GetInt32();

            await _configRepository.SetSettingsAsync(newSettings);

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("New IFSF Settings saved successfully"));
        }

        if (group == "DataRetention")
        {
            // The loaded settings are not used here. All three retention values come from the
            // body.
            var settings = await _configRepository.GetSettingsAsync();

            newSettings.DataRetention = new DataRetentionSettingsModel();
            newSettings.DataRetention.Time = body.GetProperty("time").GetString();
            newSettings.DataRetention.Months = body.GetProperty("months").GetInt32();
            newSettings.DataRetention.MonthsCompliance = body.GetProperty("monthsCompliance").GetInt32();

            await _configRepository.SetSettingsAsync(newSettings);

            await UpdateRunningTimestamp();

            return Ok(new SuccessModel<string>("DataRetention saved successfully"));
        }

        return BadRequest(new ErrorModel<string>("Unsupported settings"));
    }

    [CustomAuthorizeApi]
    [HttpPost("apply_settings")]
    public async Task<ActionResult> PostApplySettings()
    {
        // Picks the process name from the configured hardware type. Any type other than the three
        // tested falls back to maglinkuv2.
        var processName = (HardwareConfig.ConfigLxType == LxHwType.LXTYPE_LX4_PLUS) ? "maglink4" : (HardwareConfig.ConfigLxType == LxHwType.LXTYPE_LXU) ? "maglinku" : (HardwareConfig.ConfigLxType == LxHwType.LXTYPE_LX4v2) ? "maglink4v2" : "maglinkuv2";

        // Runs the start on a thread-pool thread and waits for it. Process.Start does not wait for
        // killall to finish.
        await Task.Run(() =>
        {
            try
            {
                Process.Start("/usr/bin/killall", processName);
            }
            catch (Exception ex)
            {
                // Failure to start killall is only logged. The settings are still marked as
                // applied and the action returns 200.
                Logger.Log((uint)Logger.DebugMask.API, Logger.Level.Info, ex.Message);
            }
        }
        );

        // Runs after the kill attempt. From then on, GET Settings/apply_needed reports the
        // repository's updated IsApplyNeeded flag.
        _configRepository.SettingsApplied();

        return Ok(new ErrorModel<string>("Settings applied successfuly."));
    }

    [CustomAuthorizeApi]
    [HttpGet("countries")]
    public async Task<ActionResult<List<CountryModel>>> GetCountries()
    {
        try
        {
            var options = await _configRepository.GetOptionsAsync();

            // Countries are returned sorted by CountryDesc. Any exception from loading the options
            // becomes a 400 carrying the exception message.
            return Ok(options.Countries.OrderBy(c => c.CountryDesc));
        }
        catch (Exception ex)
        {
            return BadRequest(new ErrorModel<string>("Get Country List Error: " + ex.Message));
        }
    }

    [CustomAuthorizeApi]
    [HttpGet("options")]
    public async Task<ActionResult> GetOptions()
    {
        try
        {
            // Returns the whole options object. Failures are reported the same way as in
            // GetCountries.
            var options = await _configRepository.GetOptionsAsync();

            return Ok(options);
        }
        catch (Exception ex)
        {
            return BadRequest(new ErrorModel<string>("Get Options List Error: " + ex.Message));
        }
    }

    [CustomAuthorizeApi]
    [HttpGet("producttypes")]
    public async Task<ActionResult> GetProductTypes()
    {
        try
        {
            // Any exception becomes a 400 carrying the exception message.
            var list = await _configRepository.GetProductTypesAsync();

            return Ok(list);
        }
        catch (Exception ex)
        {
            return BadRequest(new ErrorModel<string>("Get ProductTypes List Error: " + ex.Message));
        }
    }

    [CustomAuthorizeApi]
    [HttpGet("relays_settings")]
    public async Task<ActionResult<RelaysSettingsModel>> GetRelaysSettings()
    {
        // Loaded only for the relay counts that bound the external relay queries below.
        var settings = await _configRepository.GetSettingsAsync();

        var relays = new RelaysSettingsModel();
        // The list is created here if the new model does not already provide one, so the Add calls
        // below always have a list.
        if (relays.RelaysSettings == null)
        {
            relays.RelaysSettings = new List<RelaySettingsModel>();
        }

        // The list is built in a fixed order. It holds up to 4 cabinet relays, then the PB1 and
        // PB2 global relays, up to 2 each, then the external cabinet relays and the three OM4
        // groups. Each group is sorted by relay number.
        List<RelaysSettings> settingsList = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.LX_CABINET))
            .OrderBy(r => r.RelayNumber)
            .Take(4)
            .ToListAsync();

        foreach (var s in settingsList)
        {
            // Each database row is converted to the API model with the mapper held by _atgService.
            var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
            relays.RelaysSettings.Add(relay);
        }

        // The global relay groups appear only on hardware flagged PB1 or PB2.
        if (HardwareConfig.IsPB1)
        {
            settingsList = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.GLOBAL_RELAYS))
                .OrderBy(r => r.RelayNumber)
                .Take(2)
                .ToListAsync();

            foreach (var s in settingsList)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                relays.RelaysSettings.Add(relay);
            }

        }

        if (HardwareConfig.IsPB2)
        {
            settingsList = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.GLOBAL_RELAYS_PB2))
                .OrderBy(r => r.RelayNumber)
                .Take(2)
                .ToListAsync();

            foreach (var s in settingsList)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                relays.RelaysSettings.Add(relay);
            }
        }

        // Take limits how many rows are returned, not which relay numbers. With ExternalRelays set
        // to 3, the three lowest-numbered external cabinet rows are listed, whatever their
        // numbers.
        if (settings.Site.ExternalRelays > 0)
        {
            settingsList = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.EXTERNAL_CABINET))
            .OrderBy(r => r.RelayNumber)
            .Take((int)settings.Site.ExternalRelays)
            .ToListAsync();

            foreach (var s in settingsList)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                relays.RelaysSettings.Add(relay);
            }
        }

        // The OM4 groups depend on both a hardware flag and a nonzero stored count. A count left
        // on other hardware does not show.
        if (HardwareConfig.IsPB1 && settings.Site.ExternalOM4Relays > 0)
        {
            settingsList = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.EXTERNAL_OM4))
            .OrderBy(r => r.RelayNumber)
            .Take((int)settings.Site.ExternalOM4Relays)
            .ToListAsync();

            foreach (var s in settingsList)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                relays.RelaysSettings.Add(relay);
            }
        }

        if (HardwareConfig.IsPB2 && settings.Site.ExternalOM4Relays2 > 0)
        {
            settingsList = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.EXTERNAL_OM4_2))
            .OrderBy(r => r.RelayNumber)
            .Take((int)settings.Site.ExternalOM4Relays2)
            .ToListAsync();

            foreach (var s in settingsList)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                relays.RelaysSettings.Add(relay);
            }
        }

        // The third OM4 group is tied to the PNetEth flag and the ExternalOM4Relays3 count.
        if (HardwareConfig.IsPNetEth && settings.Site.ExternalOM4Relays3 > 0)
        {
            settingsList = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.EXTERNAL_OM4_3))
            .OrderBy(r => r.RelayNumber)
            .Take((int)settings.Site.ExternalOM4Relays3)
            .ToListAsync();

            foreach (var s in settingsList)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                relays.RelaysSettings.Add(relay);
            }
        }

        // The model converts implicitly to ActionResult, so this is sent as a 200 with the list.
        return relays;
    }

    [CustomAuthorizeApi]
    [HttpPost("relays_settings")]
    public async Task<ActionResult<RelaysSettingsModel>> SetRelaysSettings(RelaysSettingsModel relays)
    {
        // The limits used to validate posted relays come from the stored site settings, not from
        // the request.
        var settings = await _configRepository.GetSettingsAsync();

        // Every relay row is loaded once. Posted relays are matched against this list in memory
        // rather than by one query each.
        var newSettingsList = await _context.RelaysSettings.ToListAsync();

        foreach (var relay in relays.RelaysSettings)
        {
            // A posted relay is accepted only if its number is between 1 and the limit for its
            // location: 4 for the cabinet, 2 for each global group, or the stored count for the
            // external groups. Relays that fail this are skipped without an error. For example,
            // with ExternalRelays at 2, external cabinet relay 3 is ignored. Unlike the GET
            // listing, no hardware flag is checked here.
            if (
                (relay.Location == (int)RelaysLocation.LX_CABINET && relay.RelayNumber > 0 && relay.RelayNumber <= 4) ||
                (relay.Location == (int)RelaysLocation.EXTERNAL_CABINET && relay.RelayNumber > 0 && relay.RelayNumber <= settings.Site.ExternalRelays) ||
                (relay.Location == (int)RelaysLocation.EXTERNAL_OM4 && relay.RelayNumber > 0 && relay.RelayNumber <= settings.Site.ExternalOM4Relays) ||
                (relay.Location == (int)RelaysLocation.EXTERNAL_OM4_2 && relay.RelayNumber > 0 && relay.RelayNumber <= settings.Site.ExternalOM4Relays2) ||
                (relay.Location == (int)RelaysLocation.EXTERNAL_OM4_3 && relay.RelayNumber > 0 && relay.RelayNumber <= settings.Site.ExternalOM4Relays3) ||
                (relay.Location == (int)RelaysLocation.GLOBAL_RELAYS && relay.RelayNumber > 0 && relay.RelayNumber <= 2) ||
                (relay.Location == (int)RelaysLocation.GLOBAL_RELAYS_PB2 && relay.RelayNumber > 0 && relay.RelayNumber <= 2))
            {
                // Rows are matched on both relay number and location, since the same number is
                // used in several locations.
                var newSetting = newSettingsList.Where(r => r.RelayNumber == relay.RelayNumber && r.Location == relay.Location).FirstOrDefault();
                if (newSetting == null)
                {
                    // A relay with no row gets a new entity, which is added to the local list. A
                    // later duplicate in the same request then maps onto this same entity instead
                    // of creating a second one.
                    newSetting = new RelaysSettings();
                    newSettingsList.Add(newSetting);
                }
                // The posted values are mapped onto the tracked entity. Update attaches it to the
                // context so the save below writes both existing and new rows.
                _atgService.Mapper().Map<RelaySettingsModel, RelaysSettings>(relay, newSetting);
                _context.Update(newSetting);
            }
        }

        try
        {
            // All accepted relays are saved together in one SaveChangesAsync call.
            await _context.SaveChangesAsync();
        }
        catch (DbUpdateConcurrencyException)
        {
            // Only concurrency conflicts are turned into a 500. The reload calls below do not run
            // in that case.
            return StatusCode(500, new ErrorModel<string>("Error saving data"));
        }

        // Relay settings feed the action, tank, line and sensor configurations, so all four are
        // reloaded after a successful save.
        _atgService.UpdateActionConfig();
        _atgService.UpdateTankConfig();
        _atgService.UpdateLineConfig();
        _atgService.UpdateSensorConfig();

        // Rebuilds the relay list from the saved rows, using the same groups, order and limits as
        // GetRelaysSettings.
        var new_relays = new RelaysSettingsModel();
        if (new_relays.RelaysSettings == null)
        {
            new_relays.RelaysSettings = new List<RelaySettingsModel>();
        }


        List<RelaysSettings> new_settings_list = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.LX_CABINET))
            .OrderBy(r => r.RelayNumber)
            .Take(4)
            .ToListAsync();

        foreach (var s in new_settings_list)
        {
            var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
            new_relays.RelaysSettings.Add(relay);
        }

        if (HardwareConfig.IsPB1)
        {
            new_settings_list = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.GLOBAL_RELAYS))
            .OrderBy(r => r.RelayNumber)
            .Take(2)
            .ToListAsync();

            foreach (var s in new_settings_list)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                new_relays.RelaysSettings.Add(relay);
            }
        }

        if (HardwareConfig.IsPB2)
        {
            new_settings_list = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.GLOBAL_RELAYS_PB2))
            .OrderBy(r => r.RelayNumber)
            .Take(2)
            .ToListAsync();

            foreach (var s in new_settings_list)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                new_relays.RelaysSettings.Add(relay);
            }

        }

        // Uses the relay counts loaded at the start of the request, the same ones used for
        // validation.
        if (settings.Site.ExternalRelays > 0)
        {
            new_settings_list = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.EXTERNAL_CABINET))
            .OrderBy(r => r.RelayNumber)
            .Take((int)settings.Site.ExternalRelays)
            .ToListAsync();

            foreach (var s in new_settings_list)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                new_relays.RelaysSettings.Add(relay);
            }
        }

        if (HardwareConfig.IsPB1 && settings.Site.ExternalOM4Relays > 0)
        {
            new_settings_list = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.EXTERNAL_OM4))
            .OrderBy(r => r.RelayNumber)
            .Take((int)settings.Site.ExternalOM4Relays)
            .ToListAsync();

            foreach (var s in new_settings_list)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                new_relays.RelaysSettings.Add(relay);
            }
        }

        if (HardwareConfig.IsPB2 && settings.Site.ExternalOM4Relays2 > 0)
        {
            new_settings_list = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.EXTERNAL_OM4_2))
            .OrderBy(r => r.RelayNumber)
            .Take((int)settings.Site.ExternalOM4Relays2)
            .ToListAsync();

            foreach (var s in new_settings_list)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                new_relays.RelaysSettings.Add(relay);
            }
        }

        if (HardwareConfig.IsPNetEth && settings.Site.ExternalOM4Relays3 > 0)
        {
            new_settings_list = await _context.RelaysSettings.Where(r => r.Location == Convert.ToInt64(RelaysLocation.EXTERNAL_OM4_3))
            .OrderBy(r => r.RelayNumber)
            .Take((int)settings.Site.ExternalOM4Relays3)
            .ToListAsync();

            foreach (var s in new_settings_list)
            {
                var relay = _atgService.Mapper().Map<RelaySettingsModel>(s);
                new_relays.RelaysSettings.Add(relay);
            }
        }

        // Updated only after the save and reloads have succeeded.
        await UpdateRunningTimestamp();

        return Ok(new SuccessModel<string>("Settings applied successfuly."));

    }
}
