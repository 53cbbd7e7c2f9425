/*
 * Returns a map of version strings built from the "Versions" configuration section plus the OS
 * image version, but only to callers on the loopback interface or whose "id" claim is a positive
 * integer. Any other caller gets 401 with error code 1.
 */
using System;
using System.Collections.Generic;
using System.Net;

using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

using Valdelio.Models;
using Valdelio.Repositories;
using Valdelio.Dbsch;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Authentication;
using Valdelio.Helpers;
using Valdelio.Services;
using Microsoft.Extensions.Primitives;

namespace Valdelio.Controllers
{
    [ApiController]
    [Route("")]
    public class SoftwareController : ControllerBase
    {
        private readonly IConfiguration _config;

        public SoftwareController(IConfiguration config)
        {
            _config = config;
        }

        [HttpGet("software_version")]
        public ActionResult<Dictionary<string, string>> GetVersion()
        {
            var remoteAddress = Request.HttpContext.Connection.RemoteIpAddress;
            var isLocal = remoteAddress != null && IPAddress.IsLoopback(remoteAddress);
            var idStr = User.FindFirst("id")?.Value;
            // A missing or non-numeric claim leaves id at 0, so a remote caller needs a claim
            // value of 1 or more.
            int.TryParse(idStr, out var id);
            if (isLocal || id >= 1)
            {
                var versions = new Dictionary<string, string>();
                var acrSettings = _config.GetSection("Versions").GetChildren();
                foreach (var setting in acrSettings)
                    versions.Add(setting.Key, setting.Value);
                // Dictionary.Add throws on a duplicate key, so a configured "Versions" child named
                // ImageVersion would make this call throw.
                versions.Add("ImageVersion", HardwareConfig.GetOsVersion());
                return versions;
            }
            return Unauthorized(new { error = "Access denied", errorCode = 1 });
        }
    }
}
