/*
 * Starts the built program as a separate dotnet process in a temporary content root, with a free
 * port as its argument. It polls the plain HTTP listener on port+1 until that answers, the process
 * exits or 90 seconds pass, and then checks HTTPS on the port itself. The process and the
 * directory are removed whatever the outcome.
 */
using System.Diagnostics;
using System.Net;
using Valdelio.Tests.Host;
using Xunit;

namespace Valdelio.Tests.Start;

/// <summary>
/// The start through Program.Main itself: the built program, started in a content root of its own,
/// answers on HTTPS (port argument, certificate password from Program.cs) and on localhost port+1.
/// </summary>
public class MainTests
{
    [Fact]
    public async Task Main_ListensOnHttpsAndLocalHttp()
    {
        string root = Directory.CreateTempSubdirectory("valdelio-main-").FullName;
        ProgramHost.WriteContentRoot(root);
        int port = ProgramHost.FreePortPair();

        var start = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = root,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        // dotnet runs the assembly at this path and hands the port on to Main as its only
        // argument.
        start.ArgumentList.Add(typeof(Program).Assembly.Location);
        start.ArgumentList.Add(port.ToString());

        using var program = Process.Start(start);
        // Both streams feed one thread-safe queue because the handlers run on reader threads; its
        // last 30 lines go into the failure message.
        var output = new System.Collections.Concurrent.ConcurrentQueue<string>();
        program.OutputDataReceived += (_, e) => { if (e.Data != null) output.Enqueue(e.Data); };
        program.ErrorDataReceived += (_, e) => { if (e.Data != null) output.Enqueue(e.Data); };
        program.BeginOutputReadLine();
        program.BeginErrorReadLine();
        try
        {
            // The callback accepts any server certificate, so the HTTPS request is not refused
            // over certificate validation.
            using var handler = new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, _, _, _) => true };
            using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };

            HttpStatusCode? local = null;
            var waited = Stopwatch.StartNew();
            while (local == null && !program.HasExited && waited.Elapsed < TimeSpan.FromSeconds(90))
            {
                try
                {
                    local = (await client.GetAsync($"http://localhost:{port + 1}/api/v1/Users")).StatusCode;
                }
                catch (HttpRequestException)
                {
                    // The listener is not up yet, so wait half a second before the next try.
                    await Task.Delay(500);
                }
            }
            Assert.True(local == HttpStatusCode.OK, "no answer on port+1; program output:\n" + string.Join("\n", output.TakeLast(30)));

            var https = await client.GetAsync($"https://localhost:{port}/api/v1/Users");
            Assert.Equal(HttpStatusCode.OK, https.StatusCode);
        }
        finally
        {
            // Kill(true) ends the whole process tree, and WaitForExit waits at most 10 seconds
            // before the directory is deleted; a failed delete is ignored.
            if (!program.HasExited)
                program.Kill(true);
            program.WaitForExit(10000);
            try { Directory.Delete(root, true); } catch (IOException) { }
        }
    }
}
