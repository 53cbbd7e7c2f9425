using Valdelio.Dbsch;
using Valdelio.Services;
using Microsoft.Extensions.Configuration;

namespace Valdelio.Helpers;

/// <summary>
/// Start-up step between the migrations and the password encryption (Program.Main).
/// </summary>
public static class DatabaseCleanupHelper
{
    /// <summary>
    /// Nothing in this tree names data that this step must remove or repair (no caller but
    /// Program.Main, no rule on the tables it could clean), so it changes nothing.
    /// </summary>
    public static void CleanWrongData(DataContext dataContext, AtgService atgService, IConfiguration configuration)
    {
    }
}
