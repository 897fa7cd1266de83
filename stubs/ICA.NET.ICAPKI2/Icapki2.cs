// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): the library singleton and the executor
// of its operations (providers, cards, certificates, key generation, PKCS#10 requests, CMS signatures),
// done with .NET cryptography, the user's certificate store and the software card (see Utils.cs).
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ICA.NET.ICAPKI2.Certificates;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Exceptions;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Models.CertificateProperties;
using ICA.NET.ICAPKI2.Operations;
using ICA.NET.ICAPKI2.RequestParameters;
using ICA.NET.ICAPKI2.Utils;
using Microsoft.Extensions.Logging;

namespace ICA.NET.ICAPKI2;

/// <summary>The library singleton: logger and code page (the encoding of text handed in for signing).</summary>
public class ICAPKI2
{
    private static ICAPKI2? _instance;

    private ICAPKI2(ILogger logger) => Logger = logger;

    public static ICAPKI2 Instance => _instance ?? throw new ICAPKI2ExceptionFromNet("ICAPKI2 is not initialized.");

    public ILogger Logger { get; }

    public Encoding CodePage { get; private set; } = new UTF8Encoding(false);

    /// <summary>Creates the singleton. The native log handle has no use without native code.</summary>
    public static ICAPKI2 Initialize(ILogger outerLogger, IntPtr nativeLogHandle, GuiOptions guiOptions, InitOptions initOptions)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        return _instance = new ICAPKI2(outerLogger);
    }

    /// <summary>Sets the code page by name ("UTF-8", "windows-1250", ...); null means UTF-8.</summary>
    public void SetCodePage(string? codePage)
    {
        try { CodePage = string.IsNullOrWhiteSpace(codePage) ? new UTF8Encoding(false) : Encoding.GetEncoding(codePage); }
        catch (ArgumentException e) { throw new ICAPKI2ExceptionFromNet($"Unknown code page '{codePage}'.", e); }
    }
}

/// <summary>Runs the library operations. Failures come as ICAPKI2Exception (operation errors) or
/// ICAPKI2ExceptionFromNet (argument errors, no card).</summary>
public class Icapki2Executor(ICAPKI2 icapki2)
{
    private const int NTE_BAD_KEYSET = unchecked((int)0x80090016), NTE_EXISTS = unchecked((int)0x8009000F),
        NTE_BAD_ALGID = unchecked((int)0x80090008), NTE_KEYSET_NOT_DEF = unchecked((int)0x80090019),
        NTE_BAD_DATA = unchecked((int)0x80090005), NTE_PERM = unchecked((int)0x80090010),
        SCARD_E_UNKNOWN_READER = unchecked((int)0x80100009), SCARD_E_NO_SMARTCARD = unchecked((int)0x8010000C),
        E_FAIL = unchecked((int)0x80004005);

    private readonly ILogger _log = icapki2.Logger;

    public Task ResetAsync()
    {
        _log.LogDebug("ICAPKI2 reset: nothing is cached between calls");
        return Task.CompletedTask;
    }

    public List<Provider> GetProviders(GetProvidersData? data = null) =>
        ProviderCatalog.Names.Where(name => data?.SupportedCypherAlgorithmOids is not { Count: > 0 } oids || oids.All(o => ProviderCatalog.Supports(name, o)))
            .Select(name => new Provider { Name = name }).ToList();

    public Task<List<Provider>> GetProvidersAsync(GetProvidersData data) => Task.FromResult(GetProviders(data));

    /// <summary>One entry per reader holding a card, served by the smart-card key storage provider.</summary>
    public Task<List<CardProvider>> GetPresentCardProvidersAsync(GetPresentCardProvidersData data) => Run("JsonApi::GetPresentCardProviders", () =>
    {
        var cards = data.ProviderTypes.Contains(ProviderType.SMARTCARD)
            ? SoftwareCards.Readers().Where(r => r.HasCard).Select(r => new CardProvider
                { Name = ProviderCatalog.SmartCardKsp, ReaderName = r.ReaderName, CardName = r.CardName!, CardNumber = r.CardNumber! }).ToList()
            : [];
        return cards.Count > 0 ? cards : throw new ICAPKI2ExceptionFromNet(ICAPKI2ExceptionFromNet.NoCardProviders);
    });

    /// <summary>The card in the reader; empty name and number when the reader holds none or does not exist.</summary>
    public Task<Card> GetPresentCardAsync(GetPresentCardData data) => Run("JsonApi::GetPresentCard", () =>
    {
        var reader = SoftwareCards.Find(data.ReaderName);
        return new Card { CardName = reader?.CardName ?? "", CardNumber = reader?.CardNumber ?? "" };
    });

    public Task<List<Icapki2Certificate>> GetCertAsync(GetCertData data) => Run("JsonApi::GetCert", () =>
    {
        var list = new List<Icapki2Certificate>();
        foreach (var found in CertificateSources.Find(data.ReaderName))
        {
            try
            {
                list.Add(new Icapki2Certificate
                {
                    X509Pem = found.Certificate.ExportCertificatePem(),
                    Properties = CertificatePropertyReader.Read(found.Certificate, found.ProviderName, found.KeyName, found.CardNumber),
                });
            }
            catch (Exception e) when (e is CryptographicException or System.Formats.Asn1.AsnContentException)
            {
                _log.LogWarning(e, "Skipping certificate {Subject}: it cannot be read", found.Certificate.Subject);
            }
        }
        return list;
    });

    public Task CreateKeyAsync(CreateKeyData data) => Run("JsonApi::CreateKey", () =>
    {
        const string op = "JsonApi::CreateKey";
        var path = KeyFiles.KeyPath(KeyFolder(op, data.ProviderName, data.ReaderName), data.ContainerName);
        if (File.Exists(path) && !data.KeyGenFlag.HasFlag(KeyGenFlag.OverwriteExistingKeys))
            throw new ICAPKI2Exception(op, NTE_EXISTS, $"Key container '{data.ContainerName}' already exists");
        using AsymmetricAlgorithm key = data.KeyGenAlgorithm switch
        {
            KeyGenAlgorithm.Rsa => RSA.Create(data.RsaKeyLength ?? 0),
            _ when !ProviderCatalog.SupportsEcc(data.ProviderName) =>
                throw new ICAPKI2Exception(op, NTE_BAD_ALGID, $"Provider '{data.ProviderName}' does not support ECC keys"),
            _ => ECDsa.Create(ECCurve.CreateFromValue(data.EccCurveOid!)),
        };
        KeyFiles.Save(path, key);
        _log.LogInformation("Created {Algorithm} key of {Size} bits in {Path}", data.KeyGenAlgorithm, key.KeySize, path);
        return true;
    });

    /// <summary>Returns the PKCS#10 request (DER) in Base64, on one line without PEM armour.</summary>
    public Task<string> CreateRequestAsync(CreateRequestData data) => Run("JsonApi::CreateRequest", () =>
    {
        const string op = "JsonApi::CreateRequest";
        var path = KeyFiles.KeyPath(KeyFolder(op, data.ProviderName, data.ReaderName), data.ContainerName);
        if (!File.Exists(path))
            throw new ICAPKI2Exception(op, NTE_BAD_KEYSET, $"Key container '{data.ContainerName}' does not exist");
        using var key = KeyFiles.Load(path);
        return Convert.ToBase64String(Pkcs10Encoder.CreateSigningRequest(data, key));
    });

    /// <summary>CMS SignedData (content attached, SHA-256, signing time) of the data, encoded in the code
    /// page (or decoded from Base64), by the key of the certificate given; Base64 without PEM armour.</summary>
    public string CreateSign(CreateSignData data) => Guard("JsonApi::CreateSign", () =>
    {
        const string op = "JsonApi::CreateSign";
        using var cert = X509Certificate2.CreateFromPem(data.SigningCertificatePem);
        byte[] content;
        try { content = data.DataInBase64 ? Convert.FromBase64String(data.Data) : icapki2.CodePage.GetBytes(data.Data); }
        catch (FormatException) { throw new ICAPKI2Exception(op, NTE_BAD_DATA, "Data is not valid Base64"); }
        using var key = CertificateSources.FindKey(cert, data.ProviderName, data.ReaderName)
            ?? throw new ICAPKI2Exception(op, NTE_BAD_KEYSET, $"No private key found for certificate {cert.Subject}",
                data.ReaderName is null ? null : $"Reader {data.ReaderName}");
        var signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, cert, key)
        {
            DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1"),
            IncludeOption = X509IncludeOption.EndCertOnly,
        };
        signer.SignedAttributes.Add(new Pkcs9SigningTime());
        var cms = new SignedCms(new ContentInfo(content), detached: false);
        cms.ComputeSignature(signer);
        return Convert.ToBase64String(cms.Encode());
    });

    /// <summary>Folder of the key containers of a provider: the card folder of the reader for a
    /// smart-card provider (without a reader: the only card present), else the software key folder.</summary>
    private static string KeyFolder(string op, string provider, string? readerName)
    {
        if (!ProviderCatalog.Exists(provider))
            throw new ICAPKI2Exception(op, NTE_KEYSET_NOT_DEF, $"Provider '{provider}' is not installed");
        if (!ProviderCatalog.IsCard(provider)) return KeyFiles.SoftwareFolder(provider);
        var readers = SoftwareCards.Readers();
        var reader = readerName is not null ? readers.FirstOrDefault(r => r.ReaderName == readerName)
            : readers.Count(r => r.HasCard) == 1 ? readers.First(r => r.HasCard) : null;
        if (reader is null && readerName is not null)
            throw new ICAPKI2Exception(op, SCARD_E_UNKNOWN_READER, $"Reader '{readerName}' not found");
        return reader is { HasCard: true } ? reader.Folder
            : throw new ICAPKI2Exception(op, SCARD_E_NO_SMARTCARD, readerName is null ? "No single smart card present" : $"No smart card in reader '{readerName}'");
    }

    /// <summary>Runs an operation off the caller's thread.</summary>
    private Task<T> Run<T>(string operation, Func<T> work) => Task.Run(() => Guard(operation, work));

    private Task Run(string operation, Func<bool> work) => Run<bool>(operation, work);

    /// <summary>Runs an operation and maps the errors of the system to ICAPKI2Exception.</summary>
    private T Guard<T>(string operation, Func<T> work)
    {
        try { return work(); }
        catch (Exception e) when (e is not (ICAPKI2Exception or ICAPKI2ExceptionFromNet))
        {
            _log.LogError(e, "{Operation} failed", operation);
            throw e switch
            {
                UnauthorizedAccessException => new ICAPKI2Exception(operation, NTE_PERM, e.Message, systemError: true, inner: e),
                CryptographicException or IOException when (e.HResult & 0xFFFF0000) is 0x80090000 or 0x80100000 or 0x80070000
                    => new ICAPKI2Exception(operation, e.HResult, e.Message, systemError: true, inner: e),
                _ => new ICAPKI2Exception(operation, E_FAIL, e.GetType().Name, e.Message, inner: e),
            };
        }
    }
}

public static class X509Certificate2Extensions
{
    /// <summary>PEM ("-----BEGIN CERTIFICATE-----") of the certificate.</summary>
    public static string ToPem(this X509Certificate2 certificate) => certificate.ExportCertificatePem();
}
