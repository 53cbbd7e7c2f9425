/*
 * Abstract controller base that builds its address by appending a prefix segment to a local URL,
 * optionally passing a configuration repository upward.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Valdelio.Repositories;

namespace Valdelio.Controllers
{
    public abstract class ApiForwarder : LxControllerBase
    {
        private string apiPath = "http://localhost:3900";

        public ApiForwarder(string prefix, IConfigurationRepository configRepository) : base(configRepository)
        {
            apiPath = apiPath + "/" + prefix + "/";
        }

        public ApiForwarder(string prefix)
        {
            apiPath = apiPath + "/" + prefix + "/";
        }
    }
}
