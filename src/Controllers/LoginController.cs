/*
 * Issues a token for a username and password checked by IUserService, through an anonymous POST to
 * /Login.
 */
using Valdelio.Models;
using Valdelio.Services;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Valdelio.Controllers
{
    [ApiController]
    [Route("")]
    public class LoginController : ControllerBase
    {
        private IUserService _userService;

        public LoginController(IUserService userService)
        {
            _userService = userService;
        }

        [AllowAnonymous]
        [HttpPost("[controller]")]
        public IActionResult Login([FromBody] AuthenticateModel login)
        {
            IActionResult unauthorized = Unauthorized();
            var user = _userService.Authenticate(login.Username, login.Password);

            // A failed authentication answers 400 with a message rather than 401, and a success
            // returns only the token.
            if (user == null)
            {
                return BadRequest(new { message = "Username or password is incorrect" });
            }

            return Ok(new { Token = user.Token });
        }
    }
}
