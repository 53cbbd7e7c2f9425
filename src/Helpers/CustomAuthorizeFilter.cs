using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Valdelio.Helpers;

/// <summary>
/// Puts CustomAuthorizeFilter on a controller or an action.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class CustomAuthorizeApiAttribute : ServiceFilterAttribute
{
    public CustomAuthorizeApiAttribute() : base(typeof(CustomAuthorizeFilter))
    {
    }
}

/// <summary>
/// Lets a request through only with a valid token (the JWT bearer scheme has already read it).
/// The weights-and-measures user may call only the endpoints of WnMAuthorizationTable.
/// An action marked [AllowAnonymous] stays open.
/// </summary>
public class CustomAuthorizeFilter : IAuthorizationFilter
{
    // Role of the weights-and-measures user (ExtUser)
    private const int WnMRole = 8;

    public void OnAuthorization(AuthorizationFilterContext context)
    {
        if (context.ActionDescriptor.EndpointMetadata.OfType<IAllowAnonymous>().Any())
        {
            return;
        }

        var user = context.HttpContext.User;
        if (user?.Identity == null || !user.Identity.IsAuthenticated)
        {
            context.Result = new UnauthorizedResult();
            return;
        }

        if (int.TryParse(user.FindFirst(ClaimTypes.Role)?.Value, out int role) && role == WnMRole)
        {
            var request = context.HttpContext.Request;
            bool allowed = WnMAuthorizationTable.Items.Any(item =>
                string.Equals(item.Method, request.Method, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(item.Path, request.Path.Value, StringComparison.OrdinalIgnoreCase));
            if (!allowed)
            {
                context.Result = new ForbidResult();
            }
        }
    }
}
