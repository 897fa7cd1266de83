/*
 * Replays the start-up steps by hand. A temporary specific config is loaded over the shipped base,
 * and the start page is chosen from its StartupSettings. User-data files are then loaded and the
 * specific conditions applied for the chosen request types. Other tests cover refusing a base
 * config without HelpDesk and both argument parsers, including defaults and missing required
 * arguments.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Other;

namespace QuariZo.Shared.Tests;

// J1 and J2: the start-up as App.OnStartup runs it through 001, from the shipped configuration.
public class StartupTests
{
    [Fact]
    public void NormalStart_LoadsBaseSpecificAndUserDataConfig()
    {
        // A unique temp name keeps runs from reading each other's file.
        var specific = Path.Combine(Path.GetTempPath(), $"qz-specific-{Guid.NewGuid():N}.json");
        // TargetReqType plus a skipped profile page lead straight to the personal data page. The
        // condition switches off Email's IsRequired for that profile and request type.
        File.WriteAllText(specific, """
            { "Environment": "Test",
              "StartupSettings": { "TargetReqType": "S-PE", "TargetProfile": { "ProfileType": "NATURAL-PERSON", "SkipSelectProfilePage": true } },
              "SpecificConditions": [ { "Profile": "NATURAL-PERSON", "MasterReqType": "S-PE", "FieldName": "Email", "PropertyName": "IsRequired", "Value": "false" } ] }
            """);
        var config = TestApp.LoadConfig();
        // The malformed a=b=c argument must not stop parsing.
        var arguments = new ArgumentParser(TestApp.Log<ArgumentParser>()).ParseArguments(["QuariZo.exe", $"SpecificConfigPath={specific}", "Language=en", "a=b=c"]);
        config.LoadSpecificConfig(arguments.SpecificConfigPath);
        var requests = new RequestManager(TestApp.Log<RequestManager>(), new TestLocProv(), config, null!);

        var page = requests.ParseStartupSettingsAndPickPage(config);
        // Set before the user-data files load; the test then expects FirstName's header in
        // English.
        config.Config.Language = arguments.Language;
        var files = requests.GetConfigurationPaths(config.ConfigPaths);
        // The specific file goes after the paths from GetConfigurationPaths, whose first entry
        // must be Config_Personal.json.
        files.Add(specific);
        config.LoadUserDataSettings(files);
        // SlaveReqInfo may be null; then no slave type is passed.
        config.ApplyAdditionalConditions(requests.ReqInfo.RequestType, requests.SlaveReqInfo?.RequestType, requests.ReqInfo.ProfileType);

        Assert.Equal(AppEnvironment.Test, config.Config.Environment);
        Assert.NotNull(config.Config.HelpDesk.Email);
        Assert.Equal(PageNames.SetReqInfoPersonal, page);
        Assert.Equal(PageNames.SetReqInfoPersonal, requests.GetSetReqInfoPage());
        Assert.EndsWith("Config_Personal.json", files[0]);
        var applicant = config.Config.UserDataSettings.ApplicantInfo;
        Assert.True(applicant.FirstName.IsRequired);
        // Email's IsRequired being false shows the specific file's condition applied, while
        // FirstName keeps its required flag.
        Assert.False(applicant.Email.IsRequired);
        Assert.Equal("First name", applicant.FirstName.Header.Value);
    }

    [Fact]
    public void BaseConfigWithoutHelpDesk_IsRefused()
    {
        var path = Path.Combine(Path.GetTempPath(), $"qz-base-{Guid.NewGuid():N}.json");
        File.WriteAllText(path, """{ "Environment": "Dev" }""");
        var config = new NCConfigManager(TestApp.Log<NCConfigManager>());

        // Throws<Exception> demands exactly that type, not a subclass.
        var ex = Assert.Throws<Exception>(() => config.LoadDefaultConfig(path));
        Assert.Contains("HelpDesk", ex.Message);
    }

    [Fact]
    public void ParseArguments_NullOrEmptyGivesDefaults()
    {
        var parser = new ArgumentParser(TestApp.Log<ArgumentParser>());

        // A null argument array is accepted and gives empty settings.
        Assert.Null(parser.ParseArguments(null!).SpecificConfigPath);
        Assert.Null(parser.ParseArguments([]).Language);
    }

    [Fact]
    public void OperatorRenewal_NamedArgumentsParsed()
    {
        var ra = Assert.IsType<NamedArguments.RenewalArguments>(ArgumentParser.ParseNamedArguments(
            ["QuariZo.exe", "--use-named-args", "--renewal", "--renewal-reader", "Reader 1", "--renewal-request-file", "out.json",
             "--renewal-operator", "--renewal-cert-sn", "0A1B", "--environment", "test", "--language", "sk", "--renewal-ignored-readers", "A%20B"]));

        Assert.Equal("Reader 1", ra.ReaderName);
        Assert.Equal("out.json", ra.RequestFile.Name);
        Assert.True(ra.RenewingOperatorCertificate);
        Assert.Equal("0A1B", ra.CertificateSerialNumber);
        Assert.Equal(AppEnvironment.Test, ra.Environment);
        Assert.Equal(AppLanguage.sk, ra.Language);
        // The ignored-readers value A%20B is expected to become the two names A and B.
        Assert.Equal(["A", "B"], ra.ForbiddenReaders);
    }

    [Theory]
    [InlineData("--renewal-reader", "R")]
    [InlineData("--renewal-request-file", "out.json")]
    public void OperatorRenewal_MissingRequiredArgumentRefused(string only, string value)
    {
        // Each row gives only one of reader and request file, and that is refused. Without
        // --use-named-args, --renewal alone must throw InvalidOperationException in particular.
        Assert.ThrowsAny<Exception>(() => ArgumentParser.ParseNamedArguments(["QuariZo.exe", "--use-named-args", "--renewal", only, value]));
        Assert.Throws<InvalidOperationException>(() => ArgumentParser.ParseNamedArguments(["QuariZo.exe", "--renewal"]));
    }
}
