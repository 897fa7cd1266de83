/*
 * Drives the certificate-request wizard's view models page by page in xUnit, with no windows. Each
 * test gets a fresh Wizard holding the loaded configuration, recording fakes for navigation,
 * dialogs and messages, a software card folder chosen through the ICAPKI2_SOFTCARD_DIR environment
 * variable, and an in-process CA server; DisposeAsync undoes all three. Thin subclasses of the
 * page bases create the commands a view would bind and replace dialogs with preset answers. Tests
 * then read results from the shared RequestManager, Nav.Pages and the recorders. Helpers such as
 * PersonalDataAsync and KeysAndSummaryAsync chain earlier pages, so later tests start from a
 * request already filled in.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Input;
using System.Xml.Linq;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM.WPF;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging.Abstractions;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.ViewModels.FirstRequest;
using QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo;
using QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfo;
using CaServer = QuariZo.Stubs.CaServer;

namespace QuariZo.Shared.Tests;

/// <summary>
/// Parallel runs are off because every Wizard sets the process-wide ICAPKI2_SOFTCARD_DIR variable,
/// and two tests at once would point each other's card access at the wrong temporary folder.
/// </summary>
[CollectionDefinition("Wizard", DisableParallelization = true)]
public class WizardCollection { }

// J3-J14: the new-certificate wizard, page by page, through the 001 bases as 003's view models drive them.
[Collection("Wizard")]
public class FirstRequestTests : IAsyncLifetime
{
    /// <summary>
    /// Storage type picked on the key page; tests using it expect the generated key to show up as a
    /// .key file in the Reader 1 folder.
    /// </summary>
    const string CardKsp = "Microsoft Smart Card Key Storage Provider";
    /// <summary>
    /// Null only until xUnit calls InitializeAsync, which runs before every test.
    /// </summary>
    Wizard w = null!;

    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own Wizard, temp
    /// folder and CA server.
    /// </summary>
    public async Task InitializeAsync() => w = await Wizard.StartAsync();
    public async Task DisposeAsync() => await w.DisposeAsync();

    /// <summary>
    /// Each row gives the master request type string, the profile ticked in the profile dialog, the
    /// page expected on top of navigation, and which configured field header must be non-empty.
    /// </summary>
    [Theory]
    [InlineData("S-PE", ProfileTypes.EMPLOYEE, PageNames.SetReqInfoPersonal, "OrgName")]
    [InlineData("S-PE", ProfileTypes.PSEUDONYM, PageNames.SetReqInfoPseudonym, "CommonName")]
    [InlineData("S-SSL-DV", ProfileTypes.SSL_DV, PageNames.SetReqInfoServer, "CommonName")]
    public async Task J3_SelectReqType_LoadsGroupConfigAndGoesToDataPage(string type, ProfileTypes profile, PageNames page, string field)
    {
        await w.SelectAsync(type, profile);

        // Nav.Pages.Last() is the page most recently navigated to.
        Assert.Equal(page, w.Nav.Pages.Last());
        Assert.Equal(profile, w.Req.ReqInfo.ProfileType);
        // The configuration is read after selection, and the test expects the headers and required
        // flags to be filled at that point.
        var data = w.Config.Config.UserDataSettings;
        var header = field == "OrgName" ? data.OrganizationInfo.OrgName.Header : data.ApplicantInfo.CommonName.Header;
        Assert.False(string.IsNullOrEmpty(header.Value));
        Assert.True(data.ApplicantInfo.Country.IsRequired);
    }

    [Fact]
    public async Task J5_PersonalData_BuildsSubjectAndRefusesMissingRequiredField()
    {
        await w.SelectAsync("S-PE", ProfileTypes.NATURAL_PERSON);
        var vm = w.Personal();
        vm.ApplicantInfo.FirstName.Value = "Jan";
        vm.ApplicantInfo.Email.Value = "jan@example.com";
        // The last name is still empty, so GoNext must stay on the page and post the
        // required-fields message to the snackbar recorder.
        await Run(vm.CommandGoNext);
        Assert.Equal(PageNames.SetReqInfoPersonal, w.Nav.Pages.Last());
        Assert.Contains(w.Loc.GetVal("PersonalCertSetInfoVMBase_RequiredFieldsNotFilled"), w.Snack.Messages);

        vm.ApplicantInfo.LastName.Value = "Novák";
        await Run(vm.CommandGoNext);

        Assert.Equal(PageNames.SetKeyInfo, w.Nav.Pages.Last());
        Assert.Contains(w.Req.ReqInfo.ReqItems, x => x.OID == "2.5.4.3" && x.Data == "Jan Novák");
        Assert.Equal("Novák", w.Req.ReqInfo.XmlReqUserData.Name.Surname);
    }

    [Fact]
    public async Task J6_ServerData_SubjectAndDnsNamesReachTheRequest()
    {
        await w.SelectAsync("S-SSL-DV", ProfileTypes.SSL_DV);
        var vm = new ServerVM(w);
        vm.EnableValidation();
        vm.ApplicantInfo.CommonName.Value = "www.example.com";
        vm.SslDomainNames.DnsName1.Value = "www.example.com";
        vm.SslDomainNames.DnsName2.Value = "example.com";
        vm.ApplicantInfo.Email.Value = "admin@example.com";
        // Seeds the CA server with a Checked OTP entry for this email and common name; the test
        // then expects GoNext to show no info dialog.
        w.Verified("admin@example.com", "www.example.com");
        await Run(vm.CommandGoNext);
        Assert.Equal(PageNames.SetKeyInfo, w.Nav.Pages.Last());
        Assert.Empty(w.Dialog.Infos);

        // The software key storage provider is used here instead of the card provider.
        var csr = await w.KeysAndRequestAsync("Microsoft Software Key Storage Provider", "RSA");

        // Only country and common name end up in the subject; the email is not part of it.
        Assert.Equal("C=CZ, CN=www.example.com", csr.SubjectName.Name);
        var san = new X509SubjectAlternativeNameExtension(csr.CertificateExtensions.Single(x => x.Oid!.Value == "2.5.29.17").RawData);
        Assert.Equal(["www.example.com", "example.com"], san.EnumerateDnsNames());
        Assert.Contains(csr.CertificateExtensions.OfType<X509EnhancedKeyUsageExtension>().Single().EnhancedKeyUsages.Cast<System.Security.Cryptography.Oid>(), o => o.Value == "1.3.6.1.5.5.7.3.1");
    }

    [Fact]
    public async Task J6_ServerConfigWithoutCountryOrOrgIdTypeField_PageOpens()
    {
        await w.SelectAsync("S-SSL-DV", ProfileTypes.SSL_DV);
        var data = w.Config.Config.UserDataSettings;
        (data.ApplicantInfo.Country, data.OrganizationInfo.OrgIdType) = (null, null);

        var vm = new ServerVM(w);

        Assert.Null(vm.ApplicantInfo.Country);
    }

    [Fact]
    public async Task J7_PseudonymData_BuildsPseudonymSubjectWithEmailSan()
    {
        await w.SelectAsync("S-PE", ProfileTypes.PSEUDONYM);
        var vm = new PseudonymVM(w);
        vm.EnableValidation();
        vm.ApplicantInfo.CommonName.Value = "Kocour";
        vm.ApplicantInfo.Email.Value = "kocour@example.com";
        w.Verified("kocour@example.com", "Kocour");
        await Run(vm.CommandGoNext);
        Assert.Empty(w.Dialog.Infos);

        Assert.Equal(PageNames.SetKeyInfo, w.Nav.Pages.Last());
        Assert.Contains(w.Req.ReqInfo.ReqItems, x => x.OID == "2.5.4.65" && x.Data == "Kocour");
        Assert.Equal("kocour@example.com", w.Req.ReqInfo.San.GeneralNames.Single().Data);
    }

    [Fact]
    public async Task J8_KeySettings_StoredForTheRequest()
    {
        await w.PersonalDataAsync();
        // The initializer turns validation on with a two-character challenge password, which the
        // first GoNext must reject with exactly one error dialog.
        var vm = new KeyVM(w) { SelectedStorageType = CardKsp, IsValidationEnabled = true, CertChallengePwd = "ab" };
        vm.SelectedKeyAlgorithm = "ECC";
        await Run(vm.CommandGoNext);
        Assert.Contains(w.Loc.GetVal("SetKeyInfoVMBase_ChallengePwdIsShort"), w.Dialog.Errors.Single());
        Assert.Equal(PageNames.SetKeyInfo, w.Nav.Pages.Last());

        vm.CertChallengePwd = "abcd1234";
        // Unticked here so the check at the end can see that the choice is kept.
        vm.SendCertInZip = false;
        await Run(vm.CommandGoNext);

        Assert.Equal(PageNames.SummaryReqInfo, w.Nav.Pages.Last());
        var key = Assert.IsType<EccKeyInfo>(w.Req.ReqInfo.KeyDetails);
        // Choosing ECC on the card provider is expected to store an EccKeyInfo with this curve
        // OID.
        Assert.Equal((CardKsp, "1.3.132.0.34", KeyGenAlgorithm.Ecc), (key.ProviderName, key.EccCurveAlgorithmOid, key.KeyGenAlgorithm));
        Assert.Equal("abcd1234", w.Req.ReqInfo.CertChallengePwd);
        // The email entered on the personal page is carried into the request's subject alternative
        // names.
        Assert.Equal("jan@example.com", w.Req.ReqInfo.San.GeneralNames.Single(x => x.Type == OpenSslGeneralNameType.Email).Data);
        // A fresh KeyVM starts from the request's stored state, so this proves the choice was
        // saved, not just held by the old view model.
        Assert.False(new KeyVM(w).SendCertInZip); // back on the page, the unticked option stays unticked
    }

    [Theory]
    [InlineData("ECC", "1.2.840.10045.2.1")]
    [InlineData("RSA", "1.2.840.113549.1.1.1")]
    public async Task J9_Summary_KeyOnSoftCardAndRequestXmlWithVerifyingPkcs10(string alg, string keyOid)
    {
        await w.PersonalDataAsync();
        // Runs the key page, creates the request on the summary page and decodes the base64
        // PKCS#10.
        var csr = await w.KeysAndRequestAsync(CardKsp, alg);

        Assert.Equal(PageNames.SaveRequest, w.Nav.Pages.Last());
        Assert.Equal(keyOid, csr.PublicKey.Oid.Value);
        Assert.Contains("CN=Jan Novák", csr.SubjectName.Name);
        var san = csr.CertificateExtensions.Single(x => x.Oid!.Value == "2.5.29.17").RawData;
        // The email is looked for as ASCII bytes inside the raw extension data rather than through
        // a decoder.
        Assert.Contains("jan@example.com", System.Text.Encoding.ASCII.GetString(san));
        // Exactly one key file must exist, so key generation ran once on the soft card.
        Assert.Single(Directory.GetFiles(w.Reader, "*.key"));
        // RequestXml starts with the U+FEFF character, which is stripped so only the XML text is
        // parsed.
        var xml = XDocument.Parse(w.Req.ReqInfo.RequestXml.TrimStart((char)0xFEFF));
        // The PKCS#10 base64 text must be embedded in the request XML.
        Assert.Contains(w.Req.ReqInfo.RequestPkcs10, xml.ToString());
    }

    [Fact]
    public async Task J9_RegSaveFileName_WritesRequestAndExits()
    {
        var file = Path.Combine(w.Reader, "out.req");
        await w.PersonalDataAsync();
        // Set after the personal page but before the summary, so creating the request writes to
        // this file and then calls ExitApp.
        w.Config.Config.StartupSettings.RegSaveFileName = file;
        var summary = await w.KeysAndSummaryAsync(CardKsp, "RSA");

        Assert.True(summary.Exited);
        // File.ReadAllText drops a leading UTF-8 byte order mark, so U+FEFF is put back before
        // comparing with the in-memory XML.
        Assert.Equal(w.Req.ReqInfo.RequestXml, File.ReadAllText(file).Insert(0, "\uFEFF"));
    }

    [Fact]
    public async Task J10_EmailVerifyRequest_ReachesTheCa()
    {
        await w.PersonalDataAsync();
        // create: false builds the summary without generating a request, so only the
        // email-verification path runs.
        var summary = await w.KeysAndSummaryAsync(CardKsp, "RSA", create: false);
        // the summary's subject-alternative-name row has its label in the resources
        Assert.Contains(summary.SubjectInfoColl, x => x.Item1.StartsWith("OpenSslGeneralNameType_") && x.Item2 == "jan@example.com" && w.Loc.GetVal(x.Item1) != x.Item1);
        // Page loading fills EmailsToVerify; the personal page's single email is expected, not yet
        // verified.
        await summary.OnPageLoadedAsync();
        var email = Assert.Single(summary.EmailsToVerify);
        Assert.False(email.IsVerified);

        // The command is awaited through AsyncCommandBase with the email row as its parameter.
        await ((AsyncCommandBase)summary.CommandCreateEmailVerifyRequest).ExecuteAsync(email);

        // The CA server must now hold a Pending OTP entry keyed by email and common name.
        var entry = w.CaState.Otp[CaServer.OtpKey.Of("jan@example.com", "Jan Novák")];
        Assert.Equal(CaServer.OtpStatus.Pending, entry.Status);
        // Removing the email is expected to clear both the list and the email entry in the
        // request's subject alternative names.
        await ((AsyncCommandBase)summary.CommandRemoveEmail).ExecuteAsync(email);
        Assert.Empty(summary.EmailsToVerify);
        Assert.DoesNotContain(w.Req.ReqInfo.San.GeneralNames, x => x.Type == OpenSslGeneralNameType.Email);
        summary.Dispose();
    }

    [Fact]
    public async Task J11_J12_SaveWritesReqFileThenNextRequestGoesHome()
    {
        await w.PersonalDataAsync();
        await w.KeysAndSummaryAsync(CardKsp, "RSA");
        var file = Path.Combine(w.Reader, "saved.req");
        // ChosenPath takes the place of the file dialog's answer.
        var save = new SaveVM(w) { ChosenPath = file };
        await Run(save.CommandSaveReqToFile);
        Assert.Equal(w.Req.ReqInfo.RequestXml, File.ReadAllText(file).Insert(0, "\uFEFF"));
        Assert.Contains("<Type version=\"8\">CertificateRequest</Type>", w.Req.ReqInfo.RequestXml);

        // The dialog declines every question; since the request was already saved, the test still
        // expects to land on the home page with history cleared and the request reset.
        w.Dialog.Answer = false;
        await Run(save.CommandCreateNextRequest);
        Assert.Equal(PageNames.SelectRequestType, w.Nav.Pages.Last());
        Assert.False(w.Nav.CanGoBack); // no way back to the save page and its emptied request
        Assert.Equal(RequestTypes.None, w.Req.ReqInfo.RequestType);
    }

    [Theory]
    [InlineData(false, "SaveRequestVMBase_CreateAnotherReqQuestion")]
    [InlineData(true, "SaveRequestVMBase_ExitAppQuestion")]
    public async Task J12_J13_UnsavedRequestAsksAndStaysWhenDeclined(bool exit, string question)
    {
        await w.PersonalDataAsync();
        var save = new SaveVM(w);
        w.Dialog.Answer = false;

        // CheckReqSaved on an unsaved request returns false when the question is declined.
        Assert.False(await save.AskAsync(exit));
        await Run(save.CommandCreateNextRequest);
        // Declining leaves navigation untouched, and the key page is still on top because the save
        // page was never navigated to here.
        Assert.Equal(PageNames.SetKeyInfo, w.Nav.Pages.Last());
        // AskingLoc records each question key read, so the first entry names the question asked
        // for this row.
        Assert.Equal(question, save.QuestionKeys.First());
    }

    [Fact]
    public async Task J4_NoProfileChosen_StaysOnHomePage()
    {
        // ProfileTypes.None leaves every profile unticked in the dialog, so selection must stop
        // without navigating and post the no-profile message.
        await w.SelectAsync("S-PE", ProfileTypes.None);

        Assert.Empty(w.Nav.Pages);
        Assert.Contains(w.Loc.GetVal("SelectProfileVMBase_NoProfileSelected"), w.Snack.Messages);
    }

    [Fact]
    public async Task J14_CancelledCardChoice_LeavesNoRequest()
    {
        // A second card means a card has to be chosen; returning null from CardChoice acts as
        // cancelling that choice.
        w.AddCard("Reader 2", "Card two");
        w.Dialog.CardChoice = _ => null;
        await w.PersonalDataAsync();
        await w.KeysAndSummaryAsync(CardKsp, "RSA");

        Assert.Null(w.Req.ReqInfo.RequestPkcs10);
        Assert.Null(w.Req.ReqInfo.RequestXml);
        Assert.NotEqual(PageNames.SaveRequest, w.Nav.Pages.Last());
        Assert.Contains(w.Loc.GetVal("SummaryReqInfoVMBase_NoSmartCardSelected"), w.Snack.Messages);
        // Cancelling before generation must leave no key file behind on the first reader.
        Assert.Empty(Directory.GetFiles(w.Reader, "*.key"));
    }

    [Fact]
    public async Task J9_NoCardInserted_ShowsTheNoCardErrorAndLeavesNoRequest()
    {
        await w.PersonalDataAsync();
        // Deleting the first reader's card.json leaves no card at all, which must end in the
        // no-card info dialog.
        File.Delete(Path.Combine(w.Reader, "card.json"));
        await w.KeysAndSummaryAsync(CardKsp, "RSA");

        Assert.Null(w.Req.ReqInfo.RequestXml);
        Assert.Contains(w.Dialog.Infos, x => x.Contains(w.Loc.GetVal("SummaryReqInfoVMBase_NoSmartCardFound")));
    }

    /// <summary>
    /// Awaits ExecuteAsync rather than ICommand.Execute so the test continues only after the
    /// command's work has finished.
    /// </summary>
    static Task Run(ICommand command) => ((AsyncCommandBase)command).ExecuteAsync(null);
}

/// <summary>The services the app's DI hands the wizard pages, on the shipped configuration, a software
/// card in a temp folder and the CA replacement.</summary>
public sealed class Wizard : IAsyncDisposable
{
    /// <summary>
    /// Loaded fresh for every Wizard, so tests may change settings without affecting other tests.
    /// </summary>
    public NCConfigManager Config { get; } = TestApp.LoadConfig();
    public TestLocProv Loc { get; } = new();
    public TestNavigation Nav { get; } = new();
    public TestDialog Dialog { get; } = new();
    public TestDevices Snack { get; } = new();
    public RequestManager Req { get; private set; } = null!;
    /// <summary>
    /// The executor gets no window handle and no GUI or init options.
    /// </summary>
    public Icapki2Executor Pki { get; } = new(ICAPKI2.Initialize(NullLogger.Instance, IntPtr.Zero, GuiOptions.NONE, InitOptions.NONE));
    public CAClient Ca { get; private set; } = null!;
    /// <summary>
    /// Resolved from the CA server's services, so it works only after StartAsync has assigned
    /// _server; tests use it to seed and inspect OTP entries.
    /// </summary>
    public CaServer.CaServerState CaState => (CaServer.CaServerState)_server.Services.GetService(typeof(CaServer.CaServerState))!;
    /// <summary>
    /// Each reader is a subfolder of this temporary folder, which DisposeAsync deletes recursively.
    /// </summary>
    public string Root { get; } = Directory.CreateTempSubdirectory("qz-cards").FullName;
    public string Reader => Path.Combine(Root, "Reader 1");
    WebApplication _server = null!;

    public static async Task<Wizard> StartAsync()
    {
        var w = new Wizard();
        // Every reader folder created under Root becomes visible through this variable.
        Environment.SetEnvironmentVariable("ICAPKI2_SOFTCARD_DIR", w.Root);
        // card.json files go under the reader name inside Root; Reader 1 is the default card for
        // every test.
        w.AddCard("Reader 1", "Card one");
        w._server = await CaServer.CaServerApp.StartAsync();
        var url = CaServer.CaServerApp.GetBaseAddress(w._server);
        // The OTP URLs are pointed at the in-process server through their Prod value.
        w.Config.Config.Otp4evSettings.UrlIsChecked = new EnvSpecificValue { Prod = url + "otp4ev/is_checked" };
        w.Config.Config.Otp4evSettings.UrlCreate = new EnvSpecificValue { Prod = url + "otp4ev/create" };
        w.Ca = new CAClient(TestApp.Log<CAClient>(), new HttpClient(), w.Config);
        w.Req = new RequestManager(TestApp.Log<RequestManager>(), w.Loc, w.Config, null!);
        return w;
    }

    public void AddCard(string reader, string name)
    {
        Directory.CreateDirectory(Path.Combine(Root, reader));
        // The card number is the reader name's length followed by "01"; "Reader 1" has eight
        // characters, giving "801".
        File.WriteAllText(Path.Combine(Root, reader, "card.json"), $$"""{"CardName":"{{name}}","CardNumber":"{{reader.Length}}01"}""");
    }

    public async Task SelectAsync(string type, ProfileTypes profile)
    {
        var vm = new ReqTypeVM(this) { Profile = profile };
        // The request type is matched by MasterReqTypeStr; First throws if the configuration has
        // no such type.
        await ((AsyncCommandBase)vm.CommandSelectReqType).ExecuteAsync(vm.AvailableReqTypes.First(x => x.MasterReqTypeStr == type));
    }

    /// <summary>
    /// Overwrites any entry for this email and common name with a Checked one, both timestamps set
    /// to now.
    /// </summary>
    public void Verified(string email, string cn) => CaState.Otp[CaServer.OtpKey.Of(email, cn)] =
        new(email, cn, CaServer.OtpStatus.Checked, "", "cs", "Email", DateTimeOffset.Now, DateTimeOffset.Now);

    public PersonalVM Personal()
    {
        var vm = new PersonalVM(this);
        // Validation is enabled before any field is filled, as the tests expect required-field
        // checks on GoNext.
        vm.EnableValidation();
        return vm;
    }

    /// <summary>J3 + J5 for a commercial personal certificate of Jan Novák.</summary>
    public async Task PersonalDataAsync()
    {
        await SelectAsync("S-PE", ProfileTypes.NATURAL_PERSON);
        var vm = Personal();
        (vm.ApplicantInfo.FirstName.Value, vm.ApplicantInfo.LastName.Value, vm.ApplicantInfo.Email.Value) = ("Jan", "Novák", "jan@example.com");
        await ((AsyncCommandBase)vm.CommandGoNext).ExecuteAsync(null);
        // Asserting the key page here means every test that calls this helper starts from a known
        // page.
        Assert.Equal(PageNames.SetKeyInfo, Nav.Pages.Last());
    }

    /// <summary>J8 then the summary page (J9 unless create is false).</summary>
    public async Task<SummaryVM> KeysAndSummaryAsync(string provider, string alg, bool create = true)
    {
        var keys = new KeyVM(this) { SelectedStorageType = provider };
        keys.SelectedKeyAlgorithm = alg;
        await ((AsyncCommandBase)keys.CommandGoNext).ExecuteAsync(null);
        var summary = new SummaryVM(this);
        // With create false the caller gets the summary before any key or request exists.
        if (create)
            await ((AsyncCommandBase)summary.CommandCreateRequest).ExecuteAsync(null);
        return summary;
    }

    public async Task<CertificateRequest> KeysAndRequestAsync(string provider, string alg)
    {
        await KeysAndSummaryAsync(provider, alg);
        // If no PKCS#10 was produced, the failure message lists the info dialogs that explain why.
        Assert.True(Req.ReqInfo.RequestPkcs10 != null, string.Join("|", Dialog.Infos));
        // The signature is verified on load because skipping validation is not requested; the
        // extensions option makes CertificateExtensions readable.
        return CertificateRequest.LoadSigningRequest(Convert.FromBase64String(Req.ReqInfo.RequestPkcs10), HashAlgorithmName.SHA256,
            CertificateRequestLoadOptions.UnsafeLoadCertificateExtensions);
    }

    public async ValueTask DisposeAsync()
    {
        // Cleared before deleting the folder so nothing later resolves soft cards to a removed
        // path.
        Environment.SetEnvironmentVariable("ICAPKI2_SOFTCARD_DIR", null);
        await _server.DisposeAsync();
        Directory.Delete(Root, true);
    }
}

// The thin view models of 003, with the commands they set and the dialogs replaced by a choice.
public class ReqTypeVM : SelectReqTypeVMBase
{
    readonly Wizard _w;
    public ProfileTypes Profile { get; set; }
    public ICommand CommandSelectReqType { get; }

    /// <summary>
    /// The view models are given the Wizard's shared services, so every page acts on the same
    /// request and navigation history.
    /// </summary>
    public ReqTypeVM(Wizard w) : base(TestApp.Log<SelectReqTypeVMBase>(), w.Loc, null!, w.Nav, w.Snack, w.Config, w.Req, w.Dialog)
    {
        _w = w;
        CommandSelectReqType = new GenericCommandAsync(SelectReqType);
    }

    protected override Task<bool> ShowSelectProfileDialog()
    {
        var vm = new ProfileVM(_w);
        // Ticks only the profile matching Profile; with None nothing is ticked.
        foreach (var p in vm.AvailableProfiles)
            p.Item2 = p.Item1 == Profile;
        vm.CommandGoNext.Execute(null);
        // The dialog's command runs synchronously, so DialogResult is already set when it is
        // returned.
        return Task.FromResult(vm.DialogResult);
    }
}

public class ProfileVM : SelectProfileVMBase
{
    public ProfileVM(Wizard w) : base(TestApp.Log<SelectProfileVMBase>(), w.Config, w.Snack, w.Nav, w.Req, w.Loc)
    {
        // The commands a view would bind are created here because the base leaves them to
        // subclasses.
        CommandGoNext = new GenericCommand(SetProfile);
        CommandClosePopup = new GenericCommand(CloseDialog);
    }

    protected override void SetProfile() => SharedSetProfile();
    /// <summary>
    /// There is no window to close, so closing does nothing.
    /// </summary>
    protected override void CloseDialog() { }
}

public class PersonalVM : PersonalCertSetInfoVMBase
{
    public ICommand CommandGoNext { get; }
    public ICommand CommandAddMandateSpecialization { get; }

    public PersonalVM(Wizard w) : base(TestApp.Log<PersonalCertSetInfoVMBase>(), w.Nav, w.Snack, w.Loc, w.Req, w.Config, new CbItemSourceService(), w.Dialog, w.Ca)
    {
        // GoNext is wrapped as an async command so tests can await it through Run.
        CommandGoNext = new GenericCommandAsync(GoNext);
        CommandAddMandateSpecialization = new GenericCommand(AddMandateSpecialization);
    }
}

public class ServerVM : ServerCertSetInfoVMBase
{
    public ServerVM(Wizard w) : base(TestApp.Log<ServerCertSetInfoVMBase>(), w.Req, w.Nav, w.Snack, w.Config, new CbItemSourceService(), w.Loc, w.Dialog, w.Ca)
        => CommandGoNext = new GenericCommandAsync(GoNext);
}

public class PseudonymVM : PseudonymCertSetInfoVMBase
{
    /// <summary>
    /// Unlike the other data pages, this base's next step is GoNextAsync.
    /// </summary>
    public PseudonymVM(Wizard w) : base(TestApp.Log<PseudonymCertSetInfoVMBase>(), w.Req, w.Config, w.Snack, w.Dialog, w.Nav, w.Loc, new CbItemSourceService(), w.Ca)
        => CommandGoNext = new GenericCommandAsync(GoNextAsync);
}

public class KeyVM : SetKeyInfoVMBase
{
    public KeyVM(Wizard w) : base(TestApp.Log<SetKeyInfoVMBase>(), w.Req, w.Pki, w.Nav, w.Config, w.Snack, w.Loc, w.Dialog)
    {
        CommandGoNext = new GenericCommandAsync(GoNext);
        CommandShowHideExpertMode = new GenericCommand(ShowHideExpertMode);
        // Reading the indexer for every changed property runs the same per-property validation
        // that the view's error binding would trigger.
        PropertyChanged += (_, e) => _ = this[e.PropertyName!]; // what the view's error binding reads
    }
}

public class SummaryVM : SummaryReqInfoVMBase
{
    public bool Exited { get; private set; }

    public SummaryVM(Wizard w) : base(TestApp.Log<SummaryReqInfoVMBase>(), w.Dialog, w.Loc, w.Req, w.Nav,
        new CertificateRequestGenerator(TestApp.Log<CertificateRequestGenerator>(), w.Pki, new TestDevices()), w.Config,
        new Icapki2CertificateProvider(TestApp.Log<Icapki2CertificateProvider>(), w.Pki, w.Config), w.Snack, w.Pki, w.Ca,
        new EmailVerifyFacade(TestApp.Log<EmailVerifyFacade>(), w.Config, w.Req, w.Ca))
    {
        CommandCreateRequest = new GenericCommandAsync(CreateRequestAsync);
        CommandCreateEmailVerifyRequest = new GenericCommandAsync<EmailToVerifyViewModel>(CreateEmailVerifyRequestAsync);
        CommandRemoveEmail = new GenericCommandAsync<EmailToVerifyViewModel>(RemoveEmailAsync);
    }

    /// <summary>
    /// Records the exit instead of closing the application, so tests can assert it.
    /// </summary>
    public override void ExitApp() => Exited = true;
}

/// <summary>003's SaveRequestVM with the save dialog replaced by the chosen path.</summary>
public class SaveVM : SaveRequestVMBase
{
    public string? ChosenPath { get; set; }
    public List<string> QuestionKeys => _loc.Asked;
    readonly AskingLoc _loc;

    public SaveVM(Wizard w) : this(w, new AskingLoc(w.Loc)) { }

    SaveVM(Wizard w, AskingLoc loc) : base(TestApp.Log<SaveRequestVMBase>(), w.Req, w.Config, w.Snack, w.Dialog, w.Pki, w.Nav, loc)
    {
        _loc = loc;
        CommandSaveReqToFile = new GenericCommandAsync(SaveReqToFileAsync);
        CommandCreateNextRequest = new GenericCommandAsync(CreateNextRequestAsync);
        CommandExitApp = new GenericCommandAsync(ExitAppAsync);
    }

    public Task<bool> AskAsync(bool exit) => CheckReqSaved(saveFiles: exit);

    protected override async Task SaveReqToFileAsync()
    {
        // The configured RegSaveFileName takes priority over ChosenPath, matching the unattended
        // save path.
        var savePath = _configManager?.Config?.StartupSettings?.RegSaveFileName;
        if (string.IsNullOrWhiteSpace(savePath))
            savePath = ChosenPath;
        // With no path nothing is written and ReqSaved stays as it was.
        if (string.IsNullOrWhiteSpace(savePath))
            return;
        // The leading U+FEFF of RequestXml is written out as a byte order mark, which
        // File.ReadAllText later strips.
        await File.WriteAllTextAsync(savePath, _reqManager.ReqInfo.RequestXml);
        ReqSaved = true;
        ReqFileSavePath = savePath;
    }

    /// <summary>
    /// Exiting asks the unsaved-request question without saving files.
    /// </summary>
    protected override async Task ExitAppAsync() => await CheckReqSaved(saveFiles: false);

    /// <summary>Records the question keys the page asks for.</summary>
    class AskingLoc(TestLocProv inner) : QuariZo.Shared.Services.Localization.ILocProv
    {
        public List<string> Asked { get; } = new();
        public event QuariZo.Shared.Services.Localization.LanguageChanged LangChanged { add { } remove { } }
        public AppLanguage Language => inner.Language;
        public void OnLanguageChanged(AppLanguage newLang) { }
        public void ClearLangChangedEvent() { }
        /// <summary>
        /// Only keys ending in "Question" are recorded; every key is still resolved by the wrapped
        /// provider, and language events are ignored.
        /// </summary>
        public string GetVal(string key) { if (key.EndsWith("Question")) Asked.Add(key); return inner.GetVal(key); }
    }
}
