using Microsoft.Extensions.Logging.Abstractions;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.Other;

namespace QuariZo.Shared.Tests;

// J1: the start-up arguments as App.OnStartup hands them to ArgumentParser.
public class StartupTests
{
    [Fact]
    public void ParseArguments_ReadsConfigPathsEnvironmentAndLanguage()
    {
        var parser = new ArgumentParser(NullLogger<ArgumentParser>.Instance);

        var parsed = parser.ParseArguments(["QuariZo.exe", "pathconfig=C:\\cfg\\specific.json", "DefaultConfigPath=base.json", "Language=sk", "Environment=test", "a=b=c"]);

        Assert.Equal("C:\\cfg\\specific.json", parsed.SpecificConfigPath);
        Assert.Equal("base.json", parsed.DefaultConfigPath);
        Assert.Equal(AppLanguage.sk, parsed.Language);
        Assert.Equal(AppEnvironment.Test, parsed.Environment);
    }

    [Fact]
    public void ParseArguments_NullOrEmptyGivesDefaults()
    {
        var parser = new ArgumentParser(NullLogger<ArgumentParser>.Instance);

        Assert.Null(parser.ParseArguments(null!).SpecificConfigPath);
        Assert.Null(parser.ParseArguments([]).Language);
    }
}
