/*
 * Offers the gui/v1 form of the probe special-command endpoints, taking a numeric serial and
 * returning AtgService results mapped to ProbeCommandGui through AutoMapper.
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
    [Route("gui/v1")]

    public class GuiProbeController : ControllerBase
    {
        private readonly IMapper _mapper;
        private readonly AtgService _atgService;


        public GuiProbeController(IMapper mapper, AtgService atgService)
        {
            _mapper = mapper;
            _atgService = atgService;
        }

        [HttpPost("special_command")]
        public ActionResult<ProbeCommandGui> SetSpecialCommand([FromQuery] long serial, [FromQuery] string text)
        {
            // Rejects serial 0, which is also what an absent serial binds to, and an empty text.
            if (serial == 0 || text == "")
            {
                return BadRequest(new { message = "Invalid parameter" });
            }



            // The "00000" format pads to at least five digits but does not truncate, so 42 gives
            // "00042" while 1234567 stays "1234567".
            ProbeCommand result = _atgService.SendProbeCommand(serial.ToString("00000"), text);

            ProbeCommandGui uiresult = _mapper.Map<ProbeCommandGui>(result);
            return uiresult;
        }

        [HttpGet("special_command")]
        public ActionResult<ProbeCommandGui> GetSpecialCommand([FromQuery] long serial, [FromQuery] string token)
        {
            // Nothing is validated here, so a missing serial binds to 0 and is sent as "00000".
            ProbeCommand result = _atgService.GetProbeCommand(serial.ToString("00000"), token);

            ProbeCommandGui uiresult = _mapper.Map<ProbeCommandGui>(result);
            return uiresult;
        }
    }
}
