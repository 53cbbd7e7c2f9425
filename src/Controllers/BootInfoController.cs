/*
 * Serves an authorized GET on api/v1/bootinfo that returns whatever boot information the injected
 * AtgService supplies, passing the same route prefix to the ApiForwarder base.
 */
using Valdelio.Models;
using Valdelio.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Valdelio.Controllers;

[ApiController]
[Route("api/v1")]
[Authorize]
public class BootInfoController : ApiForwarder
{
    private readonly AtgService _atgService;

    public BootInfoController(AtgService atgService) : base("api/v1")
    {
        _atgService = atgService;
    }

    [HttpGet]
    [Route("bootinfo")]
    public ActionResult<BootInfo> Boot()
    {
        var bootinfo = _atgService.GetBootInfo();

        return bootinfo;
    }
}
