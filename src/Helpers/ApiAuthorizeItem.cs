namespace Valdelio.Helpers;

/// <summary>
/// One endpoint (HTTP method and request path) that a restricted role may call.
/// </summary>
public class ApiAuthorizeItem
{
    public string Method { get; }
    public string Path { get; }

    public ApiAuthorizeItem(string method, string path)
    {
        Method = method;
        Path = path;
    }
}
