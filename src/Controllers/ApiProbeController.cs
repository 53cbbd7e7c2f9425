/*
 * Exposes api/v1 endpoints that pass probe special commands to AtgService. POST sends the command
 * from the request body, and GET looks a command up by serial and token. Both normalize the serial
 * to exactly five characters before calling the service, then return the service's ProbeCommand
 * unchanged.
 */
using AutoMapper;

using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Services;

using Microsoft.AspNetCore.Mvc;

namespace Valdelio.Controllers
{
    [ApiController]
    [CustomAuthorizeApi]
    [Route("api/v1")]

    public class ApiProbeController : ControllerBase
    {
        private readonly IMapper _mapper;
        private readonly AtgService _atgService;


        public ApiProbeController(IMapper mapper, AtgService atgService)
        {
            _mapper = mapper;
            _atgService = atgService;
        }

        [HttpPost("special_command")]
        public ActionResult<ProbeCommand> SetSpecialCommand([FromQuery] string serial, ProbeCommandRequest request)
        {

            string command = request.Command;

            // Rejects a null or empty serial, and a command equal to the empty string.
            if (string.IsNullOrEmpty(serial) || serial == "" || command == "")
            {
                return BadRequest(new { message = "Invalid parameter" });
            }

            // Short serials are zero-padded and long ones keep their last five characters, e.g.
            // "123" becomes "00123" and "9876543" becomes "76543".
            serial = serial.Length <= 5 ? serial.PadLeft(5, '0') : serial.Substring(serial.Length - 5);

            ProbeCommand result = _atgService.SendProbeCommand(serial, command);

            return result;
        }

        [HttpGet("special_command")]
        public ActionResult<ProbeCommand> GetSpecialCommand([FromQuery] string serial, [FromQuery] string token)
        {
            if (string.IsNullOrEmpty(serial) || serial == "")
            {
                return BadRequest(new { message = "Invalid parameter" });
            }

            serial = serial.Length <= 5 ? serial.PadLeft(5, '0') : serial.Substring(serial.Length - 5);

            ProbeCommand result = _atgService.GetProbeCommand(serial, token);

            return result;
        }
        }
    }
