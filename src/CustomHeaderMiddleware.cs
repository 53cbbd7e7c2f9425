/*
 * Adds a fixed set of security headers to every response that passes through this middleware.
 * Invoke registers a callback that runs just before the response headers are sent, then hands the
 * request to the next delegate.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;

public class CustomHeaderMiddleware
{
    private readonly RequestDelegate _next;

    public CustomHeaderMiddleware(RequestDelegate next)
    {
        _next = next;
    }

    public async Task Invoke(HttpContext context)
    {
        // The callback is registered before _next runs, so the headers are still added when a
        // later component writes the response. The context is passed as state rather than
        // captured.
        context.Response.OnStarting(state =>
        {
            var httpContext = (HttpContext)state;
            httpContext.Response.Headers.Append("Strict-Transport-Security", new StringValues("max-age=31536000"));
            httpContext.Response.Headers.Append("X-Content-Type-Options", new StringValues("nosniff"));
            httpContext.Response.Headers.Append("Content-Security-Policy", new StringValues("frame-ancestors 'self'"));
            httpContext.Response.Headers.Append("X-Xss-Protection", new StringValues("1; mode=block"));
            httpContext.Response.Headers.Append("X-Frame-Options", new StringValues("SAMEORIGIN"));
            httpContext.Response.Headers.Append("Referrer-Policy", new StringValues("no-referrer"));

            return Task.CompletedTask;
        }, context);

        await _next(context);
    }
}
