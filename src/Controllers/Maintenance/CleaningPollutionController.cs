/*
 * Declares an API controller at the cleaningPollution route whose only code passes a data context
 * and object mapper to its base controller.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Valdelio.Dbsch;
using Valdelio.Models;

namespace Valdelio.Controllers.Maintenance
{
    [Route("api/cleaningPollution")]
    public class CleaningPollutionController : BaseController
    {
        /// <summary>
        /// Both arguments go straight to the BaseController constructor.
        /// </summary>
        public CleaningPollutionController(DataContext dataContext, IMapper mapper) : base(dataContext, mapper)
        {

        }
    }
}
