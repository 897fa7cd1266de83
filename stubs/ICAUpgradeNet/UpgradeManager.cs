// Stand-in for the maker's ICAUpgradeNet.UpgradeManager: update check and installer start. The maker's update
// service cannot be had, so the "upgrade URL" names an update description this class can read:
//   * a file path or file:// URI, or an http(s) URL (e.g. http://127.0.0.1:port/...);
//     "{distributionId}" in it is replaced by the distribution id;
//   * content either JSON {"version":"1.2.3.4","installer":"<path or URL>"} (member names case-insensitive,
//     "installer" optional; "distributions": {"<id>": {...}} may hold per-distribution entries),
//     or plain text: the version on the first line, optionally the installer location on the second.
// A relative installer location is taken relative to the description's location.
using System.Diagnostics;
using System.Reflection;
using System.Text.Json;
using ICA.NET.Logging.Interface;

namespace ICAUpgradeNet;

public enum UpdateResults
{
    /// <summary>No newer version (or the check was not run).</summary>
    NO_UPDATE,

    /// <summary>The installer was started; the application should exit.</summary>
    INSTALLATION_STARTED,

    /// <summary>A newer version exists but no installer is given for it.</summary>
    NO_INSTALLER,

    /// <summary>Reading the description, fetching or starting the installer failed.</summary>
    FAILED,
}

public class UpgradeManager
{
    private const int LogDebug = 1, LogInformation = 2, LogWarning = 3, LogError = 4;

    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(30) };

    private readonly Assembly _appAssembly;
    private readonly string _upgradeUrl;
    private readonly ICA_LogInterface? _log;
    private readonly string _distributionId;
    private string? _installerLocation;

    public UpgradeManager(Assembly appAssembly, string upgradeUrl, ICA_LogInterface log, string distributionId)
    {
        _appAssembly = appAssembly ?? throw new ArgumentNullException(nameof(appAssembly));
        _upgradeUrl = upgradeUrl ?? "";
        _log = log;
        _distributionId = distributionId ?? "";
    }

    /// <summary>True after <see cref="CheckUpdate"/> found a version newer than the running one.</summary>
    public bool IsUpgradeAvailable { get; private set; }

    /// <summary>The newest version read by <see cref="CheckUpdate"/> (null before).</summary>
    public string NewVersionNumber { get; private set; }

    /// <summary>Version of the running application.</summary>
    public Version CurrentVersion => _appAssembly.GetName().Version ?? new Version(0, 0);

    /// <summary>
    /// Reads the newest version from the upgrade URL and compares it with the application's version; sets
    /// <see cref="IsUpgradeAvailable"/> and <see cref="NewVersionNumber"/>. Throws when the description cannot
    /// be read or has no valid version.
    /// </summary>
    public async Task CheckUpdate()
    {
        IsUpgradeAvailable = false;
        var location = ResolveLocation();
        if (location.Length == 0)
            throw new InvalidOperationException("No upgrade URL configured.");
        Log(LogDebug, $"Checking for an update at {location}");

        var content = await ReadTextAsync(location);
        var (version, installer) = Parse(content);
        if (!Version.TryParse(version, out var newest))
            throw new FormatException($"The update description at {location} has no valid version ('{version}').");

        NewVersionNumber = newest.ToString();
        _installerLocation = installer is { Length: > 0 } ? Combine(location, installer) : null;
        IsUpgradeAvailable = Normalize(newest) > Normalize(CurrentVersion);
        Log(LogInformation, $"Current version {CurrentVersion}, newest {newest}: {(IsUpgradeAvailable ? "update available" : "up to date")}");
    }

    /// <summary>
    /// Fetches the installer of the newer version into the temp folder and starts it; checks first when
    /// <see cref="CheckUpdate"/> has not run.
    /// </summary>
    public async Task<UpdateResults> MakeUpdate()
    {
        try
        {
            if (NewVersionNumber is null)
                await CheckUpdate();
            if (!IsUpgradeAvailable)
                return UpdateResults.NO_UPDATE;
            if (_installerLocation is null)
            {
                Log(LogWarning, $"Version {NewVersionNumber} is available but the description names no installer.");
                return UpdateResults.NO_INSTALLER;
            }

            var target = Path.Combine(Path.GetTempPath(), $"upgrade-{Guid.NewGuid():N}-{FileName(_installerLocation)}");
            if (IsHttp(_installerLocation))
            {
                await using var source = await Http.GetStreamAsync(_installerLocation);
                await using var file = File.Create(target);
                await source.CopyToAsync(file);
            }
            else
            {
                File.Copy(ToPath(_installerLocation), target);
            }
            Log(LogInformation, $"Starting installer {target}");
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
            return UpdateResults.INSTALLATION_STARTED;
        }
        catch (Exception ex)
        {
            Log(LogError, $"Update failed: {ex.Message}");
            return UpdateResults.FAILED;
        }
    }

    private string ResolveLocation() => _upgradeUrl
        .Replace("{distributionId}", Uri.EscapeDataString(_distributionId), StringComparison.OrdinalIgnoreCase)
        .Replace("{distribId}", Uri.EscapeDataString(_distributionId), StringComparison.OrdinalIgnoreCase)
        .Trim();

    private static async Task<string> ReadTextAsync(string location) =>
        IsHttp(location) ? await Http.GetStringAsync(location) : await File.ReadAllTextAsync(ToPath(location));

    private (string? Version, string? Installer) Parse(string content)
    {
        var text = content.Trim().TrimStart('\uFEFF');
        if (text.StartsWith('{'))
        {
            using var doc = JsonDocument.Parse(text);
            var root = doc.RootElement;
            if (TryGet(root, "distributions", out var dists) && dists.ValueKind == JsonValueKind.Object
                && TryGet(dists, _distributionId, out var entry))
            {
                root = entry;
            }
            string? version = TryGet(root, "version", out var v) ? v.ToString() : null;
            string? installer = TryGet(root, "installer", out var i) ? i.GetString() : null;
            return (version, installer);
        }
        var lines = text.Split('\n', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        return (lines.ElementAtOrDefault(0), lines.ElementAtOrDefault(1));
    }

    private static bool TryGet(JsonElement obj, string name, out JsonElement value)
    {
        foreach (var p in obj.EnumerateObject())
        {
            if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                value = p.Value;
                return true;
            }
        }
        value = default;
        return false;
    }

    private static bool IsHttp(string location) =>
        location.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || location.StartsWith("https://", StringComparison.OrdinalIgnoreCase);

    private static string ToPath(string location) =>
        Uri.TryCreate(location, UriKind.Absolute, out var uri) && uri.IsFile ? uri.LocalPath : location;

    private static string Combine(string descriptionLocation, string installer)
    {
        if (IsHttp(installer) || Path.IsPathRooted(ToPath(installer)))
            return installer;
        if (IsHttp(descriptionLocation))
            return new Uri(new Uri(descriptionLocation), installer).ToString();
        var dir = Path.GetDirectoryName(Path.GetFullPath(ToPath(descriptionLocation))) ?? "";
        return Path.Combine(dir, installer);
    }

    private static string FileName(string location)
    {
        var name = IsHttp(location) ? Path.GetFileName(new Uri(location).AbsolutePath) : Path.GetFileName(ToPath(location));
        return string.IsNullOrEmpty(name) ? "installer" : name;
    }

    private static Version Normalize(Version v) =>
        new(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));

    private void Log(int level, string message)
    {
        try
        {
            _log?.Log(level, message);
        }
        catch
        {
            // logging must not break the update check
        }
    }
}
