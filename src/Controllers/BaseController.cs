using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Valdelio.Dbsch;

namespace Valdelio.Controllers
{
    /// <summary>
    /// Base of the controllers that are built on the data context and the mapper alone.
    /// </summary>
    public abstract class BaseController : ControllerBase
    {
        protected readonly DataContext _context;
        protected readonly IMapper _mapper;

        public BaseController(DataContext context, IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }
    }
}
