using System.Reflection;
using ICAUpgradeNet;

namespace QuariZo.Shared.Tests;

// J19: the app's UpgradeService is an UpgradeManager over the configured URL (UpgradeSettings.UpgradeURL).
public class UpgradeTests
{
    [Theory]
    [InlineData("99.0.0.0", true)]
    [InlineData(null, false)]
    public async Task CheckUpdate_ReportsOnlyANewerVersion(string? published, bool expected)
    {
        var app = Assembly.GetExecutingAssembly();
        var description = Path.Combine(Path.GetTempPath(), $"qz-version-{Guid.NewGuid():N}.txt");
        File.WriteAllText(description, published ?? app.GetName().Version!.ToString());
        var upgrade = new UpgradeManager(app, description, null!, "QuariZo");

        await upgrade.CheckUpdate();

        Assert.Equal(expected, upgrade.IsUpgradeAvailable);
    }
}
