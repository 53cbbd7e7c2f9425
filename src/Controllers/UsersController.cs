/*
 * Serves user data and password changes from the main data context, mapping entities to UserModel
 * through AutoMapper. The current user is identified by the numeric "id" claim of the
 * authenticated principal, and the password change also needs a numeric role claim. A password
 * change runs in a fixed order: load the caller, compare the two new-password fields, check the
 * current password only for the caller's own account, check the caller's role against the target's
 * role, then save.
 */
using AutoMapper;
using Valdelio.Helpers;
using Valdelio.Models;
using Valdelio.Dbsch;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Security.Claims;
using System.Text.Json;

namespace Valdelio.Controllers
{
    [Authorize]
    [ApiController]
    [Route("api/v1")]
    public class UsersController : ApiForwarder
    {
        private readonly DataContext _dbcontext;
        private readonly IMapper _mapper;

        public UsersController(DataContext context, IMapper mapper)
            : base("api/v1")
        {
            _dbcontext = context;
            _mapper = mapper;
        }

        /// <summary>
        /// AllowAnonymous overrides the class-level Authorize for this listing only.
        /// </summary>
        [AllowAnonymous]
        [HttpGet("[controller]")]
        public async Task<ActionResult<IEnumerable<UserModel>>> GetAll()
        {
            var users = await _dbcontext.Users.ToListAsync();

            return _mapper.Map<List<UserModel>>(users);
        }

        [CustomAuthorizeApi]
        [HttpGet("user")]
        public async Task<ActionResult<UserModel>> GetFromJWT()
        {
            // A missing or non-numeric id claim gives 404. If no user has that id, SingleAsync
            // throws.
            var userIdClaim = User.FindFirst("id")?.Value;
            if (int.TryParse(userIdClaim, out int userId))
            {
                var user = await _dbcontext.Users.SingleAsync(r => r.Id == userId);

                return _mapper.Map<UserModel>(user);
            }
            else
            {
                return NotFound();
            }
        }

        [CustomAuthorizeApi]
        [HttpPost("change_password")]
        public async Task<ActionResult> PostUpdate([FromBody] JsonElement body)
        {
            var userIdClaim = User.FindFirst("id")?.Value;
            if (int.TryParse(userIdClaim, out int userId))
            {

                // These hold the caller's stored password and id for the checks below.
                string pass = "";
                long userIdPass = 0;

                var userLoggedRoleClaim = User.FindFirst(ClaimTypes.Role)?.Value;
                // A role claim that does not parse as an int stops the request with 400 before any
                // lookup.
                if (!int.TryParse(userLoggedRoleClaim, out int loggedUserRole))
                {
                    return BadRequest(new { message = "Wrong user" });
                }

                try
                {
                    Users user = await _dbcontext.Users.SingleAsync(r => r.Id == userId);
                    pass = user.Password;
                    userIdPass = user.Id;
                }
                catch (Exception) { return NotFound(); }

                // The current password is encoded with the caller's stored password as the second
                // argument, the same way authenticate_translation compares language passwords.
                var paramCurPass = body.GetProperty("current").GetString();
                var paramCurPassEnc = SecurityUtil.PasswordEncryptAes(paramCurPass, pass);
                // The "id" property names the account whose password changes, which may differ
                // from the caller's own account.
                long paramUserIdToChange = body.GetProperty("id").GetInt32();
                var paramPass1ToChange = body.GetProperty("new1").GetString();
                var paramPass2ToChange = body.GetProperty("new2").GetString();

                if (paramPass1ToChange != paramPass2ToChange)
                {
                    return BadRequest(new { message = "Passwords do not match" });
                }

                // The current password is required and checked only when callers change their own
                // password. For another account, only the role rules below decide.
                if (userIdPass == paramUserIdToChange)
                {
                    if ((paramCurPass.Length == 0) || (paramCurPassEnc != pass))
                    {
                        return NotFound();
                    }
                }

                // The new password is encoded with an empty second argument, unlike the
                // verification call above.
                var paramPass1ToChangeEnc = SecurityUtil.PasswordEncryptAes(paramPass1ToChange, "");

                try
                {
                    // If no user has the target id, SingleAsync throws and the catch answers 404.
                    Users s = await _dbcontext.Users.SingleAsync(r => r.Id == paramUserIdToChange);

                    // The target's stored Role is compared with the caller's role claim. A caller
                    // with role 2 may change only role-2 targets. Role 3 may change roles 1, 2, 3
                    // and 8, and role 4 may change roles 1, 2, 3, 4 and 8. A caller with any other
                    // role is refused.
                    long shopTargetType = s.Role;
                    bool allowed = false;

                    if ((loggedUserRole == 2) &&
                        (shopTargetType == 2))
                        {
                            allowed = true;
                        }

                    if ((loggedUserRole == 3) &&
                        ((shopTargetType == 1) ||
                            (shopTargetType == 2) ||
                            (shopTargetType == 3) || 
                            (shopTargetType == 8)))
                    {
                        allowed = true;
                    }

                    if ((loggedUserRole == 4))
                    {
                        if ((shopTargetType == 1) ||
                            (shopTargetType == 2) ||
                            (shopTargetType == 3) ||
                            (shopTargetType == 4) ||
                            (shopTargetType == 8))
                        {
                            allowed = true;
                        }
                    }

                    if (!allowed)
                    {
                        return BadRequest(new { message = "Not allowed" });
                    }

                    // This only changes the tracked entity; SaveChangesAsync below writes it to
                    // the database.
                    s.Password = paramPass1ToChangeEnc;
                } catch (Exception) { return NotFound(); }

                try
                {
                    await _dbcontext.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    // A concurrency conflict while saving is reported as 404.
                    return NotFound();
                }

                return Ok(new { message = "Password changed successfully" });
            }
            else
            {
                return NotFound();
            }
        }
    }
}
