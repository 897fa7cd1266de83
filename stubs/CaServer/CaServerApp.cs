// Stands in for the CA's servers (renewal endpoint "renreq3" QICA/SICA and e-mail OTP check "otp4ev") and the update
// server: hosting and routes.
//
// Endpoints (all CA answers are HTTP 200 with XML, since the client reads the body only on 200):
//   POST /renewal/qica, /renewal/sica        renewal (also under /renreq3/qica, /renreq3/sica)
//   POST /otp4ev/is_checked, /otp4ev/create  e-mail OTP check
//   GET  /upgrade/version                    update description: the file given by --upgrade-file (404 without one)
// Test-only side channels (JSON, not used by the client):
//   GET  /requests, /requests/{id}           recorded renewal requests
//   GET  /otp4ev/state?email=&cn=            state and OTP of an (e-mail, CN) pair
//   POST /otp4ev/confirm?email=&cn=&otp=     confirm an OTP: pending -> checked
// Start: dotnet run --project stubs/CaServer -- --urls http://127.0.0.1:5199 [--otp-auto-confirm true] [--upgrade-file <file>]
// In-process: await using var app = await CaServerApp.StartAsync(); var uri = CaServerApp.GetBaseAddress(app);
using System.Text;
using Microsoft.Extensions.Configuration.Memory;

namespace QuariZo.Stubs.CaServer;

public static class CaServerApp
{
    public const string DefaultUrl = "http://127.0.0.1:5199";

    public static Task Main(string[] args) => Build(args).RunAsync();

    /// <summary>
    /// Builds the server without starting it. Recognised arguments besides the usual host ones
    /// (--urls, --Logging:LogLevel:Default=...): --otp-auto-confirm true|false, --upgrade-file &lt;file&gt;.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory,
        });
        // Lowest-priority defaults: quiet framework logs; --Logging:LogLevel:... arguments still win.
        builder.Configuration.Sources.Insert(0, new MemoryConfigurationSource
        {
            InitialData = new Dictionary<string, string?> { ["Logging:LogLevel:Microsoft.AspNetCore"] = "Warning" },
        });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        {
            builder.WebHost.UseUrls(DefaultUrl);
        }

        bool autoConfirm = bool.TryParse(builder.Configuration["otp-auto-confirm"], out var b) && b;
        builder.Services.AddSingleton(new CaServerState { OtpAutoConfirm = autoConfirm });

        var app = builder.Build();
        MapEndpoints(app);
        return app;
    }

    /// <summary>
    /// Builds and starts the server for a test, by default on a free loopback port. Stop it with
    /// StopAsync or DisposeAsync; read the bound address with <see cref="GetBaseAddress"/>.
    /// </summary>
    public static async Task<WebApplication> StartAsync(string url = "http://127.0.0.1:0", params string[] extraArgs)
    {
        string[] args = ["--urls", url, "--Logging:LogLevel:Default=Warning", .. extraArgs];
        var app = Build(args);
        await app.StartAsync();
        return app;
    }

    /// <summary>The address the started server listens on, e.g. http://127.0.0.1:41234/.</summary>
    public static Uri GetBaseAddress(WebApplication app)
    {
        var first = app.Urls.First();
        return new Uri(first.EndsWith('/') ? first : first + "/");
    }

    private static void MapEndpoints(WebApplication app)
    {
        foreach (var prefix in new[] { "/renewal", "/renreq3" })
        {
            app.MapPost(prefix + "/qica", (HttpRequest req, CaServerState state) => Renew(req, state, "Q"));
            app.MapPost(prefix + "/sica", (HttpRequest req, CaServerState state) => Renew(req, state, "S"));
        }

        app.MapPost("/otp4ev/is_checked", (HttpRequest req, CaServerState state) => Otp(req, state, "is_checked"));
        app.MapPost("/otp4ev/create", (HttpRequest req, CaServerState state) => Otp(req, state, "create"));

        app.MapGet("/requests", (CaServerState state) => Results.Json(state.Requests.Values.OrderBy(r => r.ReqId)));
        app.MapGet("/requests/{id:long}", (long id, CaServerState state) =>
            state.Requests.TryGetValue(id, out var r) ? Results.Json(r) : Results.NotFound());
        app.MapGet("/otp4ev/state", (string email, string? cn, CaServerState state) =>
            state.Otp.TryGetValue(OtpKey.Of(email, cn), out var e) ? Results.Json(e) : Results.NotFound());
        app.MapPost("/otp4ev/confirm", (string email, string? cn, string otp, CaServerState state) =>
            Otp4ev.Confirm(state, email, cn, otp) switch
            {
                true => Results.Json(state.Otp[OtpKey.Of(email, cn)]),
                false => Results.BadRequest(new { error = "wrong OTP" }),
                null => Results.NotFound(),
            });

        // The newest version on the first line, optionally the installer location on the second; read on each
        // request, so the file can be changed while the server runs.
        app.MapGet("/upgrade/version", () => app.Configuration["upgrade-file"] is { Length: > 0 } file && File.Exists(file)
            ? Results.Text(File.ReadAllText(file)) : Results.NotFound());
    }

    private static async Task<IResult> Renew(HttpRequest req, CaServerState state, string caType)
    {
        var logger = req.HttpContext.RequestServices.GetRequiredService<ILoggerFactory>().CreateLogger("CaServer.Renewal");
        // The client's StringContent is UTF-8 (with or without charset); a leading BOM is dropped.
        using var reader = new StreamReader(req.Body, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);
        string body = await reader.ReadToEndAsync();
        var answer = Renewal.Handle(body, caType, state, logger);
        return Results.Bytes(CaXml.ToBytes(answer), "text/xml; charset=utf-8");
    }

    private static async Task<IResult> Otp(HttpRequest req, CaServerState state, string subType)
    {
        var logger = req.HttpContext.RequestServices.GetRequiredService<ILoggerFactory>().CreateLogger("CaServer.Otp4ev");
        using var ms = new MemoryStream();
        await req.Body.CopyToAsync(ms);
        var answer = Otp4ev.Handle(ms.ToArray(), subType, state, logger);
        return Results.Bytes(CaXml.ToBytes(answer), "text/xml; charset=utf-8");
    }
}
