// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2) and for a smart card: finds the
// certificates of the user's store (CurrentUser/My) and of the software cards, and their private keys.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ICA.NET.ICAPKI2.Utils;

namespace ICA.NET.ICAPKI2.Certificates;

/// <summary>A certificate with the place of its private key.</summary>
public sealed record FoundCertificate(X509Certificate2 Certificate, string ProviderName, string KeyName, string CardNumber);

public static class CertificateSources
{
    public const string StoreKeyProvider = "Microsoft Software Key Storage Provider";

    /// <summary>Certificates that have a private key: of one reader's card when <paramref name="readerName"/>
    /// is given, otherwise of the store and of every card present. A store certificate's key is a key
    /// file of a software provider with the same public key, or the key the store holds itself.</summary>
    public static List<FoundCertificate> Find(string? readerName)
    {
        var readers = SoftwareCards.Readers().Where(r => r.HasCard && (readerName is null || r.ReaderName == readerName));
        var found = readers.SelectMany(FromCard).ToList();
        if (readerName is null) found.InsertRange(0, FromStore());
        return found;
    }

    private static IEnumerable<FoundCertificate> FromCard(SoftwareCardReader reader)
    {
        var keys = KeyFiles.List(reader.Folder).ToList();
        foreach (var cert in CardCertificates(reader.Folder))
        {
            var spki = cert.PublicKey.ExportSubjectPublicKeyInfo();
            var key = keys.FirstOrDefault(k => k.Spki.AsSpan().SequenceEqual(spki));
            if (key.Path is not null)
                yield return new(cert, ProviderCatalog.SmartCardKsp, key.Container, reader.CardNumber ?? "");
        }
    }

    private static IEnumerable<FoundCertificate> FromStore()
    {
        var keys = SoftwareKeys().ToList();
        using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadOnly);
        foreach (var cert in store.Certificates)
        {
            var spki = cert.PublicKey.ExportSubjectPublicKeyInfo();
            var key = keys.FirstOrDefault(k => k.Spki.AsSpan().SequenceEqual(spki));
            if (key.Path is not null)
                yield return new(cert, key.Provider, key.Container, "");
            else if (cert.HasPrivateKey)
                yield return new(cert, StoreKeyProvider, "", "");
        }
    }

    /// <summary>Certificates stored on a card folder: *.cer, *.crt, *.der (DER or PEM) and *.pem.</summary>
    public static IEnumerable<X509Certificate2> CardCertificates(string folder)
    {
        foreach (var path in Directory.GetFiles(folder).Order(StringComparer.Ordinal))
        {
            if (Path.GetExtension(path).ToLowerInvariant() is not (".cer" or ".crt" or ".der" or ".pem")) continue;
            var certs = new X509Certificate2Collection();
            try
            {
                var bytes = File.ReadAllBytes(path);
                if (System.Text.Encoding.ASCII.GetString(bytes).Contains("-----BEGIN CERTIFICATE-----"))
                    certs.ImportFromPem(File.ReadAllText(path));
                else
                    certs.Add(X509CertificateLoader.LoadCertificate(bytes));
            }
            catch (CryptographicException) { continue; }
            foreach (var cert in certs) yield return cert;
        }
    }

    /// <summary>The private key of <paramref name="cert"/>: on the given reader's card, or with a
    /// smart-card provider and no reader on any card present; otherwise in the software key files (the
    /// given provider's first) or the store. Null when none matches.</summary>
    public static AsymmetricAlgorithm? FindKey(X509Certificate2 cert, string? providerName, string? readerName)
    {
        var spki = cert.PublicKey.ExportSubjectPublicKeyInfo();
        bool Match((string Path, string Container, byte[] Spki) k) => k.Spki.AsSpan().SequenceEqual(spki);
        if (readerName is not null || ProviderCatalog.IsCard(providerName))
        {
            var key = SoftwareCards.Readers().Where(r => r.HasCard && (readerName is null || r.ReaderName == readerName))
                .SelectMany(r => KeyFiles.List(r.Folder)).FirstOrDefault(Match);
            return key.Path is null ? null : KeyFiles.Load(key.Path);
        }
        var soft = SoftwareKeys().OrderBy(k => k.Provider == providerName ? 0 : 1)
            .FirstOrDefault(k => k.Spki.AsSpan().SequenceEqual(spki));
        if (soft.Path is not null) return KeyFiles.Load(soft.Path);

        using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadOnly);
        var stored = store.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false)
            .FirstOrDefault(c => c.HasPrivateKey);
        return (AsymmetricAlgorithm?)stored?.GetRSAPrivateKey() ?? stored?.GetECDsaPrivateKey();
    }

    private static IEnumerable<(string Path, string Provider, string Container, byte[] Spki)> SoftwareKeys() =>
        Directory.Exists(KeyFiles.SoftwareRoot)
            ? Directory.GetDirectories(KeyFiles.SoftwareRoot).Order(StringComparer.Ordinal)
                .SelectMany(d => KeyFiles.List(d).Select(k => (k.Path, Path.GetFileName(d), k.Container, k.Spki)))
            : [];
}
