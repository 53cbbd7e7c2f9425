/*
 * Serves a gui/v1 HTTP API for line leak detectors: it reads alarm status, headers, measurements,
 * calibration and leak-test status, and sends STP activation, calibration start/stop and alarm
 * acknowledgements. The detector list comes from the configuration repository or straight from the
 * database context. Live values and commands go through AtgService, and AutoMapper turns
 * repository and service objects into response models. Status polling compares Unix-second
 * timestamps so a client can get 304 when nothing has changed. Several read endpoints catch every
 * exception and return null instead of an error body.
 */
using System.Runtime.CompilerServices;
using AutoMapper;
using Valdelio.Helpers;
using Valdelio.Repositories;
using Valdelio.Services;
using Valdelio.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;

namespace Valdelio.Controllers
{
    [ApiController]
    [CustomAuthorizeApi]
    [Route("gui/v1")]
    public class GuiLldsController : ControllerBase
    {
        private readonly DataContext _context;
        
        private readonly IMapper _mapper;

        private readonly AtgService _atgService;

        private readonly IConfigurationRepository _configRepository;

        public GuiLldsController(DataContext context, IMapper mapper, AtgService atgService, IConfigurationRepository configRepository)
        {
            _context = context;
            _mapper = mapper;
            _atgService = atgService;
            _configRepository = configRepository;
        }
        
        /// <summary>
        /// GetLlds treats DateTime.MinValue from the service as "no status recorded yet".
        /// </summary>
        private DateTime GetLastLldStatusTime()
        {
            return _atgService.GetLastLineStatusTime();
        }
        
        private int NumberOfLlds()
        {
            // Blocks on the repository task through .Result and narrows the count to int.
            return (int) _configRepository.NumberOfLlds().Result;
        }
        
        [HttpGet("llds_status")]
        public async Task<ActionResult<LldsAlarmStatusModel>> GetLlds([FromQuery]string last)
        {
            try
            {
                var response = new LldsAlarmStatusModel();
                response.Count = 0;
                // Converts the service time to Unix seconds, or 0 when no status exists; the
                // service is queried twice, once for the check and once for the value.
                response.LastModifiedOn = GetLastLldStatusTime() != DateTime.MinValue ? (new DateTimeOffset(GetLastLldStatusTime())).ToUniversalTime().ToUnixTimeSeconds() : 0;
             
                // An empty or missing last counts as 0; non-numeric text makes Int64.Parse throw,
                // which the catch below turns into a null result.
                var lastModifiedOn = string.IsNullOrEmpty(last) ? 0 : Int64.Parse(last);
                
                // Returns 304 unless the service time is strictly newer; with last=1700 and
                // LastModifiedOn=1700 the client gets 304. With no status recorded (0) even a
                // missing last gives 304.
                if (response.LastModifiedOn <= lastModifiedOn)
                {
                    return StatusCode(304);
                }

                var llds = await _configRepository.GetLldsAsync();

                foreach (var lld in llds)
                {
                    // Each configured detector contributes one mapped entry built from its live
                    // line data, so Count equals the number of detectors.
                    var measurement = _mapper.Map<LldAlarmStatusModel>(_atgService.GetLineData(lld.LldNumber));
                    response.llds.Add(measurement);
                    response.Count++;
                }

                return response;
            }
            catch 
            {   
                return null;
            }
        }

        [HttpGet("llds_headers")]
        public async Task<ActionResult<IEnumerable<LldHeaderModel>>> GetLldHeaders()
        {
            try
            {
                var llds = await _configRepository.GetLldsAsync();
                var response = _mapper.Map<List<LldHeaderModel>>(llds);
                return response;
            }
            catch
            {
                return null;
            }
        }
        
        [HttpGet("lld_data")]
        public async Task<ActionResult<IEnumerable<LldStatusModel>>> GetLldData([FromQuery] string from, [FromQuery] string to)
        {
            var numberOfLlds = NumberOfLlds();
            // from defaults to 1 and is raised to 1 if smaller; to is an inclusive end, so from=3,
            // to=5 gives countL=3, and a missing to gives a single line. Parse failures here are
            // not caught.
            var fromL = !string.IsNullOrEmpty(from) ? int.Parse(from) : 1;
            fromL = fromL >= 1 ? fromL : 1;
            var countL = !string.IsNullOrEmpty(to) ? int.Parse(to) - fromL + 1 : 1;
 
            // Rejects a start beyond the configured detector count or a to that comes before from.
            if (fromL < 1 || fromL > numberOfLlds || countL < 1)
            {
                return NotFound(new
                {
                    message = "Invalid Line Number"
                });                
            }
            
            // Trims the range to the last detector: with 4 detectors, from=3 and to=10 give
            // countL=8, cut to 2.
            if (fromL + countL - 1 > numberOfLlds)
            {
                countL = numberOfLlds - fromL + 1;
            }
            
            var llds = await _configRepository.GetLldsAsync();
            
            // GetRange is zero-based, hence fromL - 1; it throws if the repository list holds
            // fewer entries than the configured count.
            var response = _mapper.Map<List<LldStatusModel>>(llds.GetRange((int)fromL - 1, (int)countL));
                
            foreach (var lld in response)
            {
                // Live measurement and sequence are attached after mapping, so they reflect the
                // service state at request time.
                lld.Measurement = _atgService.GetLineData(lld.LldNumber);
                lld.Sequence = _atgService.GetLineSequence(lld.LldNumber);
            }

            return response;
        }

        [HttpPost("stp_activate")]
        public async Task<ActionResult> StpActivation(LldStpActivationModel activation)
        {
            // The detector must exist in configuration before the activation time is forwarded to
            // the service.
            var result = await _configRepository.GetLldAsync(activation.LldNumber);
            
            if (result == null)
            {
                return NotFound(new
                {
                    message = "Invalid lldNumber"
                });
            }
            
            _atgService.ActivateStp(activation.LldNumber, activation.ActivationTime);
            
            return Ok(new
            {
                message = "STP activated"
            });
        }

        [HttpPost("lld_calibration_start")]
        public async Task<ActionResult> LldCalibrationStart(LldCalibrationConfiguration configuration)
        {
            try
            {
                // Looks the detector up through the database context rather than the repository;
                // any exception in this method becomes a 500 with its message.
                var lld = await _context.Llds.Where(r => r.LldNumber == configuration.LldNumber).FirstOrDefaultAsync();
                if (lld == null)
                {
                    return NotFound(new
                    {
                        message = "LLD #" + configuration.LldNumber + " Not Found!"
                    });
                }

                // Leak value must lie in (0, 3.5], so 3.5 is accepted and 0 is rejected.
                if (configuration.LeakGenerator <= 0.0 || configuration.LeakGenerator > 3.5)
                {
                    return BadRequest(new
                    {
                        message = "Invalid Leak Value"
                    });
                }
                
                // Cycles must lie between 3 and 12 inclusive; the whole configuration object is
                // then handed to the service.
                if (configuration.Cycles < 3 || configuration.Cycles > 12)
                {
                    return BadRequest(new
                    {
                        message = "Invalid Cycles Value [3-12]"
                    });
                }
                
                _atgService.LldStartCalibration(configuration);
                
                return Ok();
            }
            catch (Exception ex)
            {
                return StatusCode(500, new
                {
                    message = ex.Message
                });
            }
        }
        
        [HttpPost("lld_calibration_stop")]
        public async Task<ActionResult> LldCalibrationStop(LldCalibrationConfiguration configuration)
        {
            try
            {
                var lld = await _context.Llds.Where(r => r.LldNumber == configuration.LldNumber).FirstOrDefaultAsync();
                if (lld == null)
                {
                    return NotFound(new
                    {
                        message = "LLD #" + configuration.LldNumber + " Not Found!"
                    });
                }
                
                // Stopping needs only the detector number from the posted configuration.
                _atgService.LldStopCalibration(configuration.LldNumber);
                
                return Ok();
            }
            catch (Exception ex)
            {
                return StatusCode(500, new
                {
                    message = ex.Message
                });
            }
        }
        
        [HttpGet("lld_calibration_status")]
        public async Task<ActionResult<IEnumerable<LldCalibrationStatusModel>>> GetCalibrationStatus()
        {
            try
            {
                var llds = await _configRepository.GetLldsAsync();
                var response = new List<LldCalibrationStatusModel>();
                foreach (var lld in llds)
                {
                    // One calibration status per configured detector, in repository order.
                    response.Add(_atgService.GetLineCalibrationStatus(lld.LldNumber));
                }
                return response;
            }
            catch
            {
                return null;
            }
        }

        [HttpGet("lld_leak_test_status")]
        public async Task<ActionResult<IEnumerable<LldTestLeakStatusModel>>> GetTestLeakStatus()
        {
            try
            {
                var llds = await _configRepository.GetLldsAsync();
                var response = new List<LldTestLeakStatusModel>();
                foreach (var lld in llds)
                {
                    // One leak-test status per configured detector, in repository order.
                    response.Add(_atgService.GetLineTestLeakStatus(lld.LldNumber));
                }
                return response;
            }
            catch
            {
                return null;
            }
        }

        [HttpPost("lld_ack/{id}")]
        public async Task<ActionResult> PostLldAck(long id)
        {
            // The route id is matched against the nullable LldNumber column.
            var result = await _context.Llds.Where(r => r.LldNumber == id).FirstOrDefaultAsync();
            
            if (result == null)
            {
                return NotFound(new
                {
                    message = "Invalid lldNumber"
                });
            }
            
            // A matched row's LldNumber equals id, so GetValueOrDefault yields id here; unlike the
            // other commands, this call is awaited before replying.
            await _atgService.AckLldAlarms(result.LldNumber.GetValueOrDefault());
            
            return Ok(new
            {
                message = "Ack sent successfully"
            });
        }
    }
}
