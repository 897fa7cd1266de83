using System.Reflection;
using QuariZo.Services;
using QuariZo.Stubs.CaServer;

namespace QuariZo.Shared.Tests;

// J19: the app's UpgradeService (003's file, compiled here as a link), built as App builds it from the shipped
// configuration, checks the update description that the replacement server serves at the configured route.
public class UpgradeTests
{
    [Theory]
    [InlineData("99.0.0.0", true)]
    [InlineData("0.0.0.1", false)]
    public async Task J19_CheckUpdate_OffersOnlyANewerVersion(string published, bool expected)
    {
        var description = Path.Combine(Path.GetTempPath(), $"qz-version-{Guid.NewGuid():N}.txt");
        File.WriteAllText(description, published);
        await using var server = await CaServerApp.StartAsync(extraArgs: ["--upgrade-file", description]);
        var config = TestApp.LoadConfig().Config;
        var settings = config.UpgradeSettings;
        var route = new Uri(settings.UpgradeURL.GetUrlForEnvironment(config.Environment!.Value)).AbsolutePath;
        var upgrade = new UpgradeService(settings.IsEnabled, new TestLocProv(), TestApp.Log<UpgradeService>(), new TestDialog(),
            Assembly.GetExecutingAssembly(), new Uri(CaServerApp.GetBaseAddress(server), route).ToString(), settings.DistributionID, null!);
        bool raised = false;
        upgrade.UpgradeAvailable += () => raised = true;

        Assert.Equal(expected, await upgrade.CheckUpdateAsync());
        Assert.Equal(expected, raised);
    }
}
