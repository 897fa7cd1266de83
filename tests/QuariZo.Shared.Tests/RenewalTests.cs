/*
 * Drives the certificate renewal view models end to end against a test CA made at run time.
 * RenewalRig builds a self-signed CA and issues certificates whose keys sit either as PEM files in
 * a software-card folder or in CurrentUser/My. It also wires the view models into a container
 * whose navigation, dialog and device services record what the pages do. A test opens the
 * selection page through RigNavigation and runs commands with Run; RigNavigation keeps each page's
 * view model, so the next page's can be fetched with Vm. The test then checks the saved file or
 * JSON, the CMS signature and the new PKCS#10 against the old certificate. The rig changes a
 * process-wide environment variable and the user store, so each test disposes its own rig, which
 * restores both.
 */
using System.Formats.Asn1;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.MVVM.WPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Utils;
using QuariZo.Shared.ViewModels.Renewal;

namespace QuariZo.Shared.Tests;

// J15, J2 and the rules of the renewal pages, driven as the WPF app drives them (view models below
// set the same commands as 003's), with certificates of a test CA in the store or on the software card.
[Collection(RenewalRig.Collection)]
public class RenewalTests
{
    [Fact]
    public async Task J15_StoreCertificateRenewed_SignedRequestSaved()
    {
        // await using runs DisposeAsync even when an assertion throws, so the store, the
        // environment variable and the temp folder are cleaned up after a failing test too.
        await using var rig = new RenewalRig();
        // onCard: false puts the key into CurrentUser/My, which is why IsOnSmartCard is expected
        // to be false on the listed entry.
        var old = rig.Issue("Jan Novak", RenewalRig.ProdPolicy, qualified: true, onCard: false);

        var (select, finish) = await rig.RenewUpToFinishAsync(old);
        // FinishRenewalCommand is a GenericCommandAsync<bool>, so false reaches FinishRenewalAsync
        // as its argument; the file goes to renewal.req in the rig folder through the
        // ShowSaveFileDialogAsync override.
        await Run(finish.FinishRenewalCommand, false);

        // SnHex is matched against X509Certificate2.SerialNumber, a hex string; Single also fails
        // if the serial is listed twice.
        var listed = select.Certificates.Single(c => c.SnHex == old.SerialNumber);
        Assert.Equal((CertificateType.Prod_Qualified, "Jan Novak", false), (listed.CertType, listed.CommonName, listed.IsOnSmartCard));
        Assert.Empty(rig.Dialog.Errors);
        var text = RenewalRequestUtils.ParseRequest(Encoding.UTF8.GetString(File.ReadAllBytes(finish.SavedFile!)), out var type);
        Assert.Equal(CertificateType.Prod_Qualified, type);
        // Only the signature is verified, not the chain; the signer must be the renewed
        // certificate itself.
        var (signer, xml) = RenewalRig.VerifySigned(text);
        Assert.Equal(old.Thumbprint, signer.Thumbprint);
        // The PKCS#10 inside the signed XML must be the same one the finish page holds as
        // MasterRequest.
        Assert.Equal(finish.MasterRequest, xml.Descendants("KeyAndRequestData").Single().Element("Request")!.Value);
        RenewalRig.AssertNewKeyFor(old, finish.MasterRequest);
        // Open does not add to Pages, so the list starts with the first page reached through SetUc
        // rather than with the selection page.
        Assert.Equal([PageNames.RenewalCreateRequest, PageNames.RenewalFinishRenewal, PageNames.SelectRequestType], rig.Nav.Pages);
    }

    [Fact]
    public async Task J2_NamedArgumentsPickCertificateBySerial_RenewalRequestFileWritten()
    {
        await using var rig = new RenewalRig();
        var old = rig.Issue("Operator", RenewalRig.ProdPolicy, qualified: true, onCard: true);
        // A second card certificate under a policy outside the configuration, which the listing
        // must leave out.
        var foreign = rig.Issue("Foreign", "1.2.3.4.5", qualified: true, onCard: true);
        var output = Path.Combine(rig.Dir, "renewal.json");
        rig.Config.NamedArguments = ArgumentParser.ParseNamedArguments(["QuariZo.exe", "--use-named-args", "--renewal",
            "--renewal-reader", RenewalRig.Reader, "--renewal-request-file", output, "--renewal-operator",
            "--renewal-cert-sn", new BigInteger(old.SerialNumberBytes.Span, true, true).ToString(), "--renewal-change-card"]);
        // WaitForCardAsync in CreateRequestVM invokes this, and it rewrites card.json, so the
        // request carries card number 5678 instead of 1234.
        rig.CardInserted = () => rig.InsertCard("New Card", "5678");

        var select = rig.Nav.Open<SelectCertificateVM>(PageNames.RenewalSelectCertificate);
        await select.InitializeAsync();
        await select.LoadCertificatesAsync();
        // Nothing is selected and no GoNext runs on the selection page here, so this view model
        // exists only if loading with the named arguments navigated on its own; otherwise Vm
        // returns null and the next step fails.
        var create = rig.Nav.Vm<CreateRequestVM>(PageNames.RenewalCreateRequest);
        await Run(create.GoNextCommand);

        // Closed is set only by the CloseApplicaton override.
        Assert.True(create.Closed);
        Assert.DoesNotContain(select.Certificates, c => c.SnHex == foreign.SerialNumber);
        var json = JsonDocument.Parse(File.ReadAllText(output)).RootElement;
        Assert.Equal(("5678", old.SerialNumber, 1), (json.GetProperty("cardNumber").GetString(),
            json.GetProperty("master").GetProperty("previousCertSn").GetString(), json.GetProperty("master").GetProperty("caType").GetInt32()));
        RenewalRig.AssertNewKeyFor(old, json.GetProperty("master").GetProperty("pkcs10").GetString()!);
    }

    [Fact]
    public async Task J15_RestrictionOfAShortFirstPolicy_LimitsTheProviders()
    {
        const string ksp = "Microsoft Software Key Storage Provider";
        await using var rig = new RenewalRig();
        rig.Config.Config.CertificateRestrictions.Add(new() { CertificationPolicyAsString = ["0.4.0.194112.1.2"], AllowedProviders = [ksp] });
        // Issue splits on '|', so the policies extension lists the restricted OID first and
        // ProdPolicy second.
        var old = rig.Issue("Jan Novak", "0.4.0.194112.1.2|" + RenewalRig.ProdPolicy, qualified: true, onCard: true);

        await rig.RenewUpToFinishAsync(old, create =>
        {
            // Only the provider names (Item1) are compared; the list must hold exactly the one
            // allowed provider.
            Assert.Equal([ksp], create.CspList.Select(x => x.Item1));
            return Task.CompletedTask;
        });
    }

    // The rule carried over from CreateRequestVMBase.2.cs: no qualified key on an "ICA Starcos 3 eSign" card.
    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public async Task ESignCard_RefusedForQualifiedCertificate(bool qualified, bool allowed)
    {
        // The card name given here is written to card.json by InsertCard.
        await using var rig = new RenewalRig("ICA Starcos 3 eSign");
        var old = rig.Issue("Jan Novak", RenewalRig.ProdPolicy, qualified, onCard: true);

        await rig.RenewUpToFinishAsync(old);

        // When the card is refused, the finish page is never reached and exactly one error is
        // shown.
        Assert.Equal(allowed, rig.Nav.Pages.Contains(PageNames.RenewalFinishRenewal));
        Assert.Equal(allowed ? 0 : 1, rig.Dialog.Errors.Count);
    }

    [Fact]
    public async Task RenewalPage_EmailVerifyRequested_AndRemovedEmailLeftOutOfRequest()
    {
        await using var rig = new RenewalRig();
        // The server must run before the pages read the config, because StartCaAsync rewrites the
        // renewal and otp4ev URLs.
        var server = await rig.StartCaAsync();
        var old = rig.Issue("Jan Novak", RenewalRig.ProdPolicy, qualified: true, onCard: true);

        var (_, finish) = await rig.RenewUpToFinishAsync(old, async create =>
        {
            // There is no WPF Loaded event here, so the test calls the load handler itself before
            // checking the e-mail state.
            await create.OnLoadedAsync();
            Assert.False(create.EmailToVerify.IsVerified);
            await Run(create.ResendEmailVerifyRequestCommand);
            // The server records a one-time password under a key built from the e-mail and the
            // common name.
            Assert.True(server.Services.GetRequiredService<QuariZo.Stubs.CaServer.CaServerState>().Otp.ContainsKey(
                QuariZo.Stubs.CaServer.OtpKey.Of(RenewalRig.Email, "Jan Novak")));
            await Run(create.RemoveEmailCommand);
        });

        // The rig records snack messages in Devices, and exactly one is expected from these two
        // actions.
        Assert.Single(rig.Devices.Messages);
        // UnsafeLoadCertificateExtensions is needed, or CertificateExtensions stays empty and the
        // check below would pass for any request.
        var csr = CertificateRequest.LoadSigningRequest(Convert.FromBase64String(finish.MasterRequest), HashAlgorithmName.SHA256,
            CertificateRequestLoadOptions.UnsafeLoadCertificateExtensions);
        Assert.DoesNotContain(csr.CertificateExtensions, e => e.Oid!.Value == "2.5.29.17");
    }

    /// <summary>
    /// ICommand.Execute returns void, so the cast to AsyncCommandBase lets the test await the whole
    /// command; any other command type throws InvalidCastException.
    /// </summary>
    internal static Task Run(System.Windows.Input.ICommand command, object? parameter = null) =>
        ((AsyncCommandBase)command).ExecuteAsync(parameter);
}

/// <summary>Tests that set ICAPKI2_SOFTCARD_DIR or use CurrentUser/My run alone.</summary>
[CollectionDefinition(RenewalRig.Collection, DisableParallelization = true)]
public class SoftCardAndStoreCollection { }

/// <summary>A test CA, the software card of the ICAPKI2 stand-in (reader "Reader 1") in a temp folder, and
/// the app's services for the renewal pages over the shipped configuration.</summary>
public sealed class RenewalRig : IAsyncDisposable
{
    /// <summary>
    /// The attribute on RenewalTests and the CollectionDefinition must use this same string.
    /// </summary>
    public const string Collection = "ICAPKI2 software card and certificate store";
    /// <summary>
    /// Email goes into every issued certificate's SAN, and AssertNewKeyFor looks for it in the new
    /// request.
    /// </summary>
    public const string Reader = "Reader 1", ProdPolicy = "1.3.6.1.4.1.23624.10.1.1.1.1", Email = "jan@example.org";

    public string Dir { get; } = Directory.CreateTempSubdirectory("qz-renewal-").FullName;
    /// <summary>
    /// Each rig loads its own NCConfigManager, so changes made by StartCaAsync or to the
    /// restrictions do not carry over to other tests.
    /// </summary>
    public NCConfigManager Config { get; } = TestApp.LoadConfig();
    public TestDialog Dialog { get; } = new();
    public TestDevices Devices { get; } = new();
    public RigNavigation Nav { get; }
    public Action? CardInserted { get; set; }
    private readonly ServiceProvider _services;
    private readonly RSA _caKey = RSA.Create(2048);
    private readonly X509Certificate2 _ca;
    /// <summary>
    /// Only store-held certificates are tracked; DisposeAsync removes them from CurrentUser/My.
    /// </summary>
    private readonly List<X509Certificate2> _stored = new();
    private Microsoft.AspNetCore.Builder.WebApplication? _server;
    /// <summary>
    /// Captured at field initialisation, before the constructor overwrites the variable, so
    /// DisposeAsync can restore the earlier value.
    /// </summary>
    private readonly string? _cardsBefore = Environment.GetEnvironmentVariable("ICAPKI2_SOFTCARD_DIR");

    private string CardDir => Path.Combine(Dir, "cards", Reader);

    public RenewalRig(string cardName = "Test Card")
    {
        // The variable is set before anything resolves ICAPKI2, whose singleton factory runs only
        // on first use.
        Environment.SetEnvironmentVariable("ICAPKI2_SOFTCARD_DIR", Path.Combine(Dir, "cards"));
        InsertCard(cardName, "1234");
        var ca = new CertificateRequest("CN=QuariZo Test CA, C=CZ", _caKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        ca.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        // The CA's validity starts two days back, so certificates issued from one day back fall
        // inside it; CertificateRequest.Create refuses validity outside the issuer's.
        _ca = ca.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-2), DateTimeOffset.UtcNow.AddYears(1));
        var s = new ServiceCollection().AddLogging().AddHttpClient();
        // Dialog is registered both as itself and as IMsgDialog, so the pages and the tests share
        // one recording instance.
        s.AddSingleton(Config).AddSingleton(Dialog).AddSingleton<IMsgDialog>(Dialog).AddSingleton<ILocProv, TestLocProv>();
        // Registering the rig lets CreateRequestVM and FinishRenewalVM take it as a constructor
        // argument.
        s.AddSingleton<INavigationManager, RigNavigation>().AddSingleton(this);
        s.AddSingleton(_ => ICAPKI2.Initialize(TestApp.Log<ICAPKI2>(), IntPtr.Zero, GuiOptions.NONE, InitOptions.NONE));
        s.AddSingleton<Icapki2Executor>().AddSingleton<IDataSigner, Icapki2Signer>().AddScoped<ICertificateProvider, Icapki2CertificateProvider>();
        s.AddSingleton<ICertificateRequestGenerator, CertificateRequestGenerator>().AddScoped<CertificateRenewHelper>();
        s.AddTransient<ICAClient, CAClient>().AddSingleton<IWindowService>(Devices).AddSingleton<IReaderManager>(Devices);
        s.AddTransient<IEmailVerifyFacade>(sp => new EmailVerifyFacade(TestApp.Log<EmailVerifyFacade>(), Config, null!, sp.GetRequiredService<ICAClient>()));
        s.AddSingleton<ISnackBarService>(Devices);
        // Everything is resolved from the root provider, so scoped view models act as one instance
        // per rig, while each resolution of SelectCertificateVM is new.
        s.AddTransient<SelectCertificateVM>().AddScoped<CreateRequestVM>().AddScoped<FinishRenewalVM>().AddScoped<SendExistingRequestVM>();
        _services = s.BuildServiceProvider();
        Nav = (RigNavigation)_services.GetRequiredService<INavigationManager>();
    }

    public void InsertCard(string name, string number)
    {
        Directory.CreateDirectory(CardDir);
        // Overwrites any earlier card.json, so a later call switches the inserted card.
        File.WriteAllText(Path.Combine(CardDir, "card.json"), JsonSerializer.Serialize(new { CardName = name, CardNumber = number }));
    }

    /// <summary>A certificate of the test CA (policies split by '|', QcCompliance statement for qualified ones), with its
    /// key on the software card or in CurrentUser/My.</summary>
    public X509Certificate2 Issue(string cn, string policy, bool qualified, bool onCard)
    {
        using var key = RSA.Create(2048);
        var req = new CertificateRequest($"CN={cn}, O=Test s.r.o., C=CZ", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation, true));
        // 1.3.6.1.5.5.7.3.4 is e-mail protection.
        req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension([new Oid("1.3.6.1.5.5.7.3.4")], false));
        var san = new SubjectAlternativeNameBuilder();
        san.AddEmailAddress(Email);
        req.CertificateExtensions.Add(san.Build());
        req.CertificateExtensions.Add(new X509Extension("2.5.29.32", OidSequence(policy.Split('|')), false));
        if (qualified)
        {
            // 1.3.6.1.5.5.7.1.3 is qcStatements, holding one statement with no info part.
            req.CertificateExtensions.Add(new X509Extension("1.3.6.1.5.5.7.1.3", OidSequence("0.4.0.1862.1.1"), false));
        }
        var serial = RandomNumberGenerator.GetBytes(8);
        // & binds before |, so the top bit is cleared to keep the serial positive and 0x10 is set
        // so the first byte is never zero; for example, 0xA3 becomes 0x33.
        serial[0] = (byte)(serial[0] & 0x7F | 0x10);
        using var issued = req.Create(_ca, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30), serial);
        if (onCard)
        {
            // Card files are named by the hex serial: the certificate as PEM and the key as PKCS#8
            // PEM.
            File.WriteAllText(Path.Combine(CardDir, issued.SerialNumber + ".cer"), issued.ExportCertificatePem());
            File.WriteAllText(Path.Combine(CardDir, issued.SerialNumber + ".key"), key.ExportPkcs8PrivateKeyPem());
            // The card case returns a certificate without a private key; only the card files hold
            // the key.
            return X509CertificateLoader.LoadCertificate(issued.RawData);
        }
        // The PFX round trip turns the ephemeral key from CopyWithPrivateKey into a persisted,
        // exportable one that the Windows store can keep.
        var withKey = X509CertificateLoader.LoadPkcs12(issued.CopyWithPrivateKey(key).Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable);
        using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        store.Add(withKey);
        _stored.Add(withKey);
        return withKey;
    }

    private static byte[] OidSequence(params string[] oids)
    {
        var w = new AsnWriter(AsnEncodingRules.DER);
        // The outer SEQUENCE holds one inner SEQUENCE per OID, in the order given.
        using (w.PushSequence())
        {
            foreach (var oid in oids)
            {
                using (w.PushSequence())
                {
                    w.WriteObjectIdentifier(oid);
                }
            }
        }
        return w.Encode();
    }

    /// <summary>The CA replacement on a free loopback port, the config's renewal and otp4ev URLs pointed at it.</summary>
    public async Task<Microsoft.AspNetCore.Builder.WebApplication> StartCaAsync()
    {
        _server = await QuariZo.Stubs.CaServer.CaServerApp.StartAsync();
        var url = QuariZo.Stubs.CaServer.CaServerApp.GetBaseAddress(_server);
        // Both qica and sica paths are set for Prod only.
        Config.Config.RenewalSettings.RenewalScript.Prod = new Url { Qica = url + "renewal/qica", Sica = url + "renewal/sica" };
        Config.Config.Otp4evSettings.UrlIsChecked.Prod = url + "otp4ev/is_checked";
        Config.Config.Otp4evSettings.UrlCreate.Prod = url + "otp4ev/create";
        return _server;
    }

    /// <summary>
    /// ICAClient is transient, so each read of this property creates a new client.
    /// </summary>
    public ICAClient CaClient => _services.GetRequiredService<ICAClient>();

    /// <summary>Renewal pages as the app runs them: list, pick by serial number, continue; on the request
    /// page (optionally acted on first) continue with the preselected provider.</summary>
    public async Task<(SelectCertificateVM, FinishRenewalVM)> RenewUpToFinishAsync(X509Certificate2 old, Func<CreateRequestVM, Task>? onRequestPage = null)
    {
        var select = Nav.Open<SelectCertificateVM>(PageNames.RenewalSelectCertificate);
        await select.InitializeAsync();
        await select.LoadCertificatesAsync();
        // Single throws if the certificate is missing from the list or appears twice.
        select.SelectedCert = select.Certificates.Single(c => c.SnHex == old.SerialNumber);
        await RenewalTests.Run(select.GoNextCommand);
        var create = Nav.Vm<CreateRequestVM>(PageNames.RenewalCreateRequest);
        // With no callback, this awaits a completed task.
        await (onRequestPage?.Invoke(create) ?? Task.CompletedTask);
        await RenewalTests.Run(create.GoNextCommand);
        // Vm returns null if the request page did not navigate to the finish page, as in the
        // refused eSign case.
        return (select, Nav.Vm<FinishRenewalVM>(PageNames.RenewalFinishRenewal));
    }

    /// <summary>Verifies a "-----BEGIN PKCS7-----" block; returns the signer and the signed XML.</summary>
    public static (X509Certificate2, XDocument) VerifySigned(string pkcs7)
    {
        var cms = new SignedCms();
        // Only the PEM armour is stripped; Convert.FromBase64String skips the line breaks left in
        // between.
        cms.Decode(Convert.FromBase64String(pkcs7.Replace("-----BEGIN PKCS7-----", "").Replace("-----END PKCS7-----", "")));
        // verifySignatureOnly skips chain building, since the test CA is not trusted by the
        // machine.
        cms.CheckSignature(verifySignatureOnly: true);
        // Decoding keeps a leading byte-order mark as U+FEFF, so it is trimmed before the XML is
        // parsed.
        return (cms.SignerInfos[0].Certificate!, XDocument.Parse(new UTF8Encoding(false).GetString(cms.ContentInfo.Content).TrimStart('\uFEFF')));
    }

    /// <summary>The PKCS#10 renews <paramref name="old"/>: same subject and e-mail name, another key.</summary>
    public static void AssertNewKeyFor(X509Certificate2 old, string pkcs10)
    {
        var csr = CertificateRequest.LoadSigningRequest(Convert.FromBase64String(pkcs10), HashAlgorithmName.SHA256,
            CertificateRequestLoadOptions.UnsafeLoadCertificateExtensions);
        Assert.Equal(old.SubjectName.Name, csr.SubjectName.Name);
        // The SAN extension must occur exactly once and name the rig's e-mail.
        Assert.Contains(Email, csr.CertificateExtensions.Single(e => e.Oid!.Value == "2.5.29.17").Format(false));
        // Comparing the whole SubjectPublicKeyInfo proves the request uses a fresh key pair.
        Assert.NotEqual(old.PublicKey.ExportSubjectPublicKeyInfo(), csr.PublicKey.ExportSubjectPublicKeyInfo());
    }

    public async ValueTask DisposeAsync()
    {
        using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        _stored.ForEach(store.Remove);
        if (_server != null)
        {
            await _server.DisposeAsync();
        }
        await _services.DisposeAsync();
        Environment.SetEnvironmentVariable("ICAPKI2_SOFTCARD_DIR", _cardsBefore);
        // The folder is deleted last, after the services that may still use the card files are
        // disposed.
        Directory.Delete(Dir, true);
    }
}

/// <summary>Navigation as 003's NavigationManager does it: pages resolve their view model from the
/// given scope; the view models of the shown pages are kept.</summary>
public sealed class RigNavigation(IServiceProvider root) : INavigationManager
{
    public List<PageNames> Pages { get; } = new();
    private readonly Dictionary<PageNames, object> _shown = new();
    public bool CanGoBack { get; private set; }
    public event NavigatingDelegate NavigatingBackwards;

    /// <summary>
    /// The view model is stored and returned without touching Pages, unlike SetUc.
    /// </summary>
    public T Open<T>(PageNames page) => (T)(_shown[page] = GetViewModel(root, page));
    public T Vm<T>(PageNames page) => _shown.TryGetValue(page, out var vm) ? (T)vm : default!;
    public void SetUc(PageNames newPage, bool addCurrentUcToHistory = true, bool clearHistory = false) => SetUc(root, newPage, addCurrentUcToHistory, clearHistory);
    public void SetUc(IServiceProvider serviceProvider, PageNames newPage, bool addCurrentUcToHistory = true, bool clearHistory = false)
    {
        Pages.Add(newPage);
        // History gives !clearHistory && (canGoBack || addCurrentUcToHistory); for example, a
        // first SetUc with the defaults gives true, and clearHistory gives false.
        CanGoBack = TestNavigation.History(CanGoBack, addCurrentUcToHistory, clearHistory);
        _shown[newPage] = GetViewModel(serviceProvider, newPage);
    }
    /// <summary>
    /// Going back is recorded as PageNames.None rather than removing an entry, so tests can see
    /// that it happened.
    /// </summary>
    public void GoBack() => Pages.Add(PageNames.None);
    public object GetViewModel(PageNames pageName) => GetViewModel(root, pageName);
    /// <summary>
    /// Pages not handled here yield null, so Vm on them returns null.
    /// </summary>
    public object GetViewModel(IServiceProvider serviceProvider, PageNames pageName) => pageName switch
    {
        PageNames.RenewalSelectCertificate => serviceProvider.GetRequiredService<SelectCertificateVM>(),
        PageNames.RenewalCreateRequest => serviceProvider.GetRequiredService<CreateRequestVM>(),
        PageNames.RenewalFinishRenewal => serviceProvider.GetRequiredService<FinishRenewalVM>(),
        PageNames.SendExistingRequest => serviceProvider.GetRequiredService<SendExistingRequestVM>(),
        _ => null!,
    };
    public void OnNavigatingBackwards() => NavigatingBackwards?.Invoke();
}

// The 003 view models of the renewal pages, with the same commands; the WPF dialogs are replaced.
public class SelectCertificateVM(IServiceProvider serviceProvider, ILogger<SelectCertificateVMBase> logger, INavigationManager navigationManager,
    ILocProv locProv, ICertificateProvider certificateProvider, IMsgDialog dialog, NCConfigManager configManager, CertificateRenewHelper renewHelper)
    : SelectCertificateVMBase(serviceProvider, logger, navigationManager, locProv, certificateProvider, dialog, configManager, renewHelper)
{
    protected override void InitCommands()
    {
        // Each command wraps a base-class method in GenericCommandAsync, so Run can await it.
        GoNextCommand = new GenericCommandAsync(GoNextAsync);
        CommandApplyCertsFilter = new GenericCommandAsync(AppyCertFilterAsync);
        CommandRefreshCerts = new GenericCommandAsync(RefreshCertsAsync);
    }
}

public class CreateRequestVM(ILogger<CreateRequestVMBase> logger, INavigationManager navigationManager, ILocProv locProv, IMsgDialog dialog,
    ICertificateProvider certificateProvider, ICertificateRequestGenerator certificateRequestGenerator, NCConfigManager configManager,
    CertificateRenewHelper reneweHelper, IReaderManager readerManager, IEmailVerifyFacade emailVerifyFacade, ISnackBarService snackBarService, RenewalRig rig)
    : CreateRequestVMBase(logger, navigationManager, locProv, dialog, certificateProvider, certificateRequestGenerator, configManager, reneweHelper,
        readerManager, emailVerifyFacade, snackBarService)
{
    public bool Closed { get; private set; }

    protected override void InitCommands()
    {
        GoNextCommand = new GenericCommandAsync(GoNextAsync);
        RemoveEmailCommand = new GenericCommandAsync(RemoveEmailFromRequestAsync);
        ResendEmailVerifyRequestCommand = new GenericCommandAsync(CreateEmailVerifyRequestAsync);
        // When _talnevoRenewal is set, GoNextCommand is replaced, and the continue step runs
        // TalnevoRenewalGoNextAsync instead of GoNextAsync.
        if (_talnevoRenewal)
        {
            GoNextCommand = new GenericCommandAsync(TalnevoRenewalGoNextAsync);
        }
    }

    protected override void CloseApplicaton() => Closed = true;

    // The operator puts the card in when asked.
    protected override Task WaitForCardAsync(string readerName)
    {
        // Returns at once after the callback, so there is no real wait; if no callback is set,
        // nothing changes on the card.
        rig.CardInserted?.Invoke();
        return Task.CompletedTask;
    }
}

public class FinishRenewalVM(ILogger<FinishRenewalVMBase> logger, IDataSigner dataSigner, ICAClient cAClient, IMsgDialog dialog,
    NCConfigManager configManager, ILocProv locProv, INavigationManager navigationManager, RenewalRig rig)
    : FinishRenewalVMBase(logger, dataSigner, cAClient, dialog, configManager, locProv, navigationManager)
{
    public string? SavedFile { get; private set; }
    public string? ShownReqId { get; private set; }

    protected override void InitCommands() => FinishRenewalCommand = new GenericCommandAsync<bool>(FinishRenewalAsync);

    /// <summary>
    /// The save path is fixed, so the request file always lands in the rig's temp folder.
    /// </summary>
    protected override Task<string> ShowSaveFileDialogAsync() => Task.FromResult(Path.Combine(rig.Dir, "renewal.req"));

    protected override Task OnRequestFileSavedAsync(string savedFileName)
    {
        // Keeps the name the base passes, which J15 reads back to check the saved request.
        SavedFile = savedFileName;
        return Task.CompletedTask;
    }

    protected override Task ShowRenewDialogCopyReqId(string reqId)
    {
        // Records the request id that would be shown for copying.
        ShownReqId = reqId;
        return Task.CompletedTask;
    }
}

public class SendExistingRequestVM(ILogger<SendExistingRequestVMBase> logger, ICAClient caClient, IMsgDialog dialog, ILocProv locProv,
    NCConfigManager configManager, INavigationManager navigation)
    : SendExistingRequestVMBase(logger, caClient, dialog, locProv, configManager, navigation)
{
    protected override void InitCommands() => SendRequestCommand = new GenericCommandAsync(SendRequestAsync);
}
