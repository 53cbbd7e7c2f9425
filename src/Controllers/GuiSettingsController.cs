/*
 * Serves the GUI endpoints under gui/v1 for reading and writing console settings by group name,
 * applying settings, forwarding a pairing QR code, and returning options and a mapped console
 * config. Reads load the full SettingsModel from the configuration repository and return only the
 * part for the requested group. Writes fill one group of a new SettingsModel from the JSON body,
 * pass it to SetSettingsAsync, and then call the matching AtgService update methods. Any
 * unrecognised group name falls through to a 404 with a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using AutoMapper;
using Valdelio.Dbsch;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace Valdelio.Controllers
{
    /// <summary>
    /// The route prefix and the custom authorization attribute apply to every action in this
    /// controller.
    /// </summary>
    [ApiController]
    [Route("gui/v1")]
    [CustomAuthorizeApi]
    public class GuiSettingsController : ApiForwarder
    {
        private readonly DataContext _context;
        private readonly AtgService _atgService;
        private readonly IConfiguration _config;
        private readonly IMapper _mapper;

        /// <summary>
        /// "api/v1" and the configuration repository go to the base class, which supplies the
        /// _configRepository field used throughout, since this class does not declare it.
        /// </summary>
        public GuiSettingsController(DataContext context, AtgService atgService, IMapper mapper, IConfigurationRepository configRepository, IConfiguration config)
            : base("api/v1", configRepository)
        {
            _context = context;
            _atgService = atgService;
            _mapper = mapper;
            _config = config;
        }

        [HttpGet("settings/{group}")]
        public async Task<ActionResult> GetSettings(string group)
        {
            var settings = await _configRepository.GetSettingsAsync();

            // Group names are matched with exact, case-sensitive string comparison, so "shifts"
            // gets the 404 at the end rather than the shift settings.
            if (group == "Shifts")
            {
                return Ok(settings.Shift);
            }

            else if (group == "ConsoleSettings")
            {
                // Only the password and its timeout are serialized from the console group, as an
                // anonymous object.
                return Ok(new { settings.Console.Password, settings.Console.PasswordTimeout });
            }

            else if (group == "Features")
            {
                return Ok(settings.Feature);
            }

            else if (group == "SystemProtocols")
            {
                return Ok(settings.Protocol);
            }

            else if (group == "SystemSettings")
            {
                return Ok(settings.System);
            }

            else if (group == "OpenClose")
            {
                // SiteOpen is normalised to 0 or 1 on the loaded object before it is returned; for
                // example, a stored 5 is reported as 1 and a stored 0 stays 0.
                settings.ScheduledOpenClose.SiteOpen = settings.ScheduledOpenClose.SiteOpen == 0 ? 0 : 1;
                return Ok(new { settings.ScheduledOpenClose.SiteOpen });
            }

            else if (group == "Anywhere")
            {
                var anyw = settings.Anywhere;
                return Ok(anyw);
            }

            return NotFound(new { message = "Unsupported settings request" });
        }

        [HttpPost("settings/{group}")]
        public async Task<ActionResult> PostSettings(string group, [FromBody] System.Text.Json.JsonElement body)
        {
            // Each branch fills in only the group it handles before passing this object to
            // SetSettingsAsync.
            var newSettings = new SettingsModel();

            if (group == "SystemProtocols")
            {
                // posProtocols is required for this group; without it the request gets 404 even
                // when the other protocol fields are present.
                if (body.TryGetProperty("posProtocols", out var posProtocols))
                {
                    newSettings.Protocol = new ProtocolSettingsModel();

                    // Read printer settings
                    if (body.TryGetProperty("printer", out var printer))
                    {
                        // Each optional field left out of the body keeps the model default, while
                        // a value of the wrong JSON kind makes GetInt32 or GetBoolean throw.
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

                    // Read pos protocol list
                    List<System.Text.Json.JsonElement> posList = posProtocols.EnumerateArray().ToList();
                    // EnumerateArray throws if posProtocols is not a JSON array.
                    foreach (System.Text.Json.JsonElement data in posList)
                    {
                        var item = new PosProtocol();
                        if (data.TryGetProperty("pos", out var pos))
                        {
                            item.Pos = pos.GetInt32();
                        }
                        if (data.TryGetProperty("port", out var port))
                        {
                            item.Port = port.GetInt32();
                        }
                        if (data.TryGetProperty("protocol", out var protocol))
                        {
                            item.Protocol = protocol.GetInt32();
                        }
                        if (data.TryGetProperty("acr", out var acr))
                        {
                            item.Acr = acr.GetInt32();
                        }
                        if (data.TryGetProperty("unitSet", out var unitSet))
                        {
                            item.UnitSet = unitSet.GetInt32();
                        }
                        // The serial configuration string is built only when all four line
                        // settings are present; baudRate 9600, parity "N", dataBit 8 and stopBit 1
                        // give "9600,N,8,1".
                        if (data.TryGetProperty("baudRate", out var baudRate) && data.TryGetProperty("parity", out var parity) && data.TryGetProperty("dataBit", out var dataBit) && data.TryGetProperty("stopBit", out var stopBit))
                        {
                            item.Configuration = string.Format("{0},{1},{2},{3}", baudRate.GetInt32(), parity.GetString(), dataBit.GetInt32(), stopBit.GetInt32());
                        }

                        // Entries whose Pos falls outside 1 to 3 are dropped without error, so a
                        // list with pos 1 to 5 stores only three entries.
                        if (item.Pos >= 1 && item.Pos <= 3)
                        {
                            newSettings.Protocol.PosProtocols.Add(item);
                        }
                    }

                    await _configRepository.SetSettingsAsync(newSettings);

                    // Runs only after the save has completed, so the update happens after the new
                    // protocol list is stored.
                    _atgService.UpdateControllerConfig();

                    return Ok(new { message = "SystemProtocols saved successfully" });
                }

                return NotFound(new { message = "Invalid SystemProtocols settings" });
            }

            else if (group == "OpenClose")
            {
                newSettings.ScheduledOpenClose = new ScheduledOpenCloseSettingsModel();

                SettingsModel settings = await _configRepository.GetSettingsAsync();
                // The stored open/close settings replace the fresh object so their other fields
                // are kept and only SiteOpen is overwritten.
                newSettings.ScheduledOpenClose = settings.ScheduledOpenClose;

                body.TryGetProperty("siteOpen", out var siteOpen);

                // Any non-zero value becomes 1; for example, 2 is stored as 1.
                newSettings.ScheduledOpenClose.SiteOpen = siteOpen.GetInt32() != 0 ? 1 : 0;

                await _configRepository.SetSettingsAsync(newSettings);

                _atgService.UpdateOpenCloseSite();

                return Ok(new { newSettings.ScheduledOpenClose.SiteOpen });
            }

            else if (group == "SystemSettings")
            {
                SettingsModel settings = await _configRepository.GetSettingsAsync();
                // The stored System group is edited in place, so alarmDuration and temperatureUnit
                // keep their stored values when the body omits them.
                newSettings.System = settings.System;

                if (body.TryGetProperty("alarmDuration", out var alarmDuration)) {
                    newSettings.System.AlarmDuration = alarmDuration.GetInt32();
                }
                // Unlike the TryGetProperty reads, GetProperty throws KeyNotFoundException when a
                // key is absent, so these fields are required for the request to succeed.
                newSettings.System.AlarmHysteresis = body.GetProperty("alarmHysteresisLevel").GetDouble();
                newSettings.System.DateFormat = body.GetProperty("dateFormat").GetString();
                newSettings.System.Language = body.GetProperty("language").GetInt32();
                newSettings.System.LevelUnit = body.GetProperty("levelUnit").GetInt32();
                newSettings.System.StaticLeakageThreshold = body.GetProperty("staticLeakageThreshold").GetDouble();
                newSettings.System.Temperature = body.GetProperty("temperature").GetInt32();
                // The reference temperature always mirrors the temperature just read from the
                // body.
                newSettings.System.ReferenceTemperature = newSettings.System.Temperature;
                if (body.TryGetProperty("temperatureUnit", out var temperatureUnit)) {
                    // A temperature unit of 0 is stored as 1, and any other value is kept; 0 gives
                    // 1 and 2 gives 2.
                    newSettings.System.TemperatureUnit = temperatureUnit.GetInt32() == 0 ? 1 : temperatureUnit.GetInt32();
                }
                newSettings.System.VolumeUnit = body.GetProperty("volumeUnit").GetInt32();
                newSettings.System.TimeZone = body.GetProperty("timeZone").GetString();

                await _configRepository.SetSettingsAsync(newSettings);

                _atgService.UpdateControllerConfig();
                // Controller, tank and action configuration are each refreshed after the system
                // settings are saved.
                _atgService.UpdateTankConfig();
                _atgService.UpdateActionConfig();

                return Ok(new { message = "New SystemSettings saved successfully" });
            }

            return NotFound(new { message = "InUnsupported settings" });
        }

        [HttpPost("apply_settings")]
        public async Task<ActionResult> PostApplySettings()
        {
            // The process name depends on the hardware type; any type other than the three named
            // ones falls through to "maglinkuv2".
            string cmnd = HardwareConfig.ConfigLxType == LxHwType.LXTYPE_LX4_PLUS ? "maglink4" :
                            HardwareConfig.ConfigLxType == LxHwType.LXTYPE_LXU ? "maglinku" :
                            HardwareConfig.ConfigLxType == LxHwType.LXTYPE_LX4v2 ? "maglink4v2" : "maglinkuv2";

            await Task.Run(() =>
            {
                try
                {
                    // killall is started on a thread-pool task and not waited on for exit;
                    // failures to start it are logged at Info level and swallowed.
                    System.Diagnostics.Process.Start("/usr/bin/killall", cmnd);
                }
                catch (Exception e)
                {
                    Logger.Log(Logger.LogId.GENERAL, Logger.Level.Info, e.Message);
                }
            });

            // Called after the kill attempt whether or not it succeeded.
            _configRepository.SettingsApplied();

            return Ok(new { message = "Settings applied successfuly." });
        }

        [HttpPost("pairing")]
        public IActionResult PairingQrCode([FromQuery] string qrcode)
        {
            // The code passes the QR code to AtgService as received, without checking it, and
            // answers OK right away.
            System.Console.WriteLine("Received QR code: {0}", qrcode);
            _atgService.SendQrCodeRequest(qrcode);

            return Ok(new { message = "QR code received successfuly." });
        }

        [HttpGet("options")]
        public async Task<ActionResult> GetOptions()
        {
            try
            {
                OptionsModel options = await _configRepository.GetOptionsAsync();
                return Ok(options);
            }
            catch (Exception e)
            {
                // Any failure loading options becomes a 400 response carrying the exception
                // message.
                return BadRequest(new { message = "Get Options List Error: " + e.Message });
            }
        }

        [HttpGet("config")]
        public async Task<ActionResult<ConsoleConfigModel>> GetConfig()
        {
            SettingsModel config = await _configRepository.GetSettingsAsync();

            // Map from mapping profile
            ConsoleConfigModel output = _mapper.Map<ConsoleConfigModel>(config);

            // Map from custom methods
            _mapper.Map(config.System, output);
            // The profile mapping creates output first, then the System and Site groups are mapped
            // onto that same instance, so members they share are overwritten in this order.
            _mapper.Map(config.Site, output);

            return Ok(output);
        }
    }
}
