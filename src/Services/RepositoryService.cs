/*
 * Lets callers obtain a DataContext or LanguagesContext, each taken from a new DI scope created
 * per call, plus the injected AutoMapper instance. The scope factory and mapper are protected
 * fields, so subclasses can use them directly.
 */
using AutoMapper;
using Valdelio.Dbsch;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Quartz;

namespace Valdelio.Services;

public class RepositoryService
{
    protected readonly IServiceScopeFactory _scopeFactory;
    protected readonly IMapper _mapper;
    
    public RepositoryService(
        IServiceScopeFactory scopeFactory,
        IMapper mapper
    )
    {
        _scopeFactory = scopeFactory;
        _mapper = mapper;
    }

    public DataContext DbContext()
    {
        IServiceScope scope = _scopeFactory.CreateScope();
        return scope.ServiceProvider.GetRequiredService<DataContext>();
    }

    public LanguagesContext LangContext()
    {
        IServiceScope scope = _scopeFactory.CreateScope();
        return scope.ServiceProvider.GetRequiredService<LanguagesContext>();
    }

    public IMapper Mapper()
    {
        return _mapper;
    }
    
} // end of class
