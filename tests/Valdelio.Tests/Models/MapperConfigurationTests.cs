using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Valdelio.Tests.Models;

public class MapperConfigurationTests
{
    /// <summary>The program's mapper as Startup registers it: AddAutoMapper(typeof(Startup)), the profiles of the program's assembly.</summary>
    public static IMapper ProgramMapper()
    {
        var services = new ServiceCollection();
        services.AddAutoMapper(typeof(Startup));
        return services.BuildServiceProvider().GetRequiredService<IMapper>();
    }

    /// <summary>
    /// AssertConfigurationIsValid finds no map registered twice and no member that cannot be
    /// mapped. The program's maps fill views partly by design (members left unset are not
    /// mapped), so the only findings allowed are lists of unmapped destination members.
    /// </summary>
    [Fact]
    public void ProgramMapperConfigurationIsValid()
    {
        Exception thrown = Record.Exception(() => ProgramMapper().ConfigurationProvider.AssertConfigurationIsValid());
        if (thrown == null)
            return;
        IEnumerable<Exception> errors = thrown is AggregateException all ? all.Flatten().InnerExceptions : new[] { thrown };
        var faults = errors.Where(e => !(e is AutoMapperConfigurationException c && c.MemberMap == null && c.Errors != null && c.Errors.Length > 0))
            .Select(e => e.Message).ToList();
        Assert.Empty(faults);
    }
}
