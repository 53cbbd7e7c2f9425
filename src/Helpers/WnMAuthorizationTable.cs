
/*
 * Holds a fixed array of HTTP method and route pairs; it has one POST route.
 */
namespace Valdelio.Helpers;

public static class WnMAuthorizationTable
{
    public static ApiAuthorizeItem[] Items = {
            // for W&M device
            new ApiAuthorizeItem("POST", "/api/v1/tank_strap"),
        };
}
