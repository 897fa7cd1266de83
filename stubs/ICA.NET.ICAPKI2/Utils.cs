// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2) and for a smart card: the provider list,
// the "software card" (a folder standing for a reader with a card) and the key files.
using System.Security.Cryptography;
using System.Text.Json;

namespace ICA.NET.ICAPKI2.Utils;

/// <summary>The providers this stand-in offers: the software CSP/KSP names and the smart-card provider
/// names the application knows. KSPs do RSA and ECC, CSPs RSA only.</summary>
public static class ProviderCatalog
{
    public const string SmartCardKsp = "Microsoft Smart Card Key Storage Provider";

    private static readonly (string Name, bool Card, bool Ecc)[] All =
    [
        ("Microsoft Base Cryptographic Provider v1.0", false, false),
        ("Microsoft Enhanced Cryptographic Provider v1.0", false, false),
        ("Microsoft Enhanced RSA and AES Cryptographic Provider", false, false),
        ("Microsoft Strong Cryptographic Provider", false, false),
        ("Microsoft Software Key Storage Provider", false, true),
        ("Microsoft Base Smart Card Crypto Provider", true, false),
        (SmartCardKsp, true, true),
        ("SecureStoreCSP", true, false),
    ];

    private static readonly HashSet<string> RsaOids =
        ["1.2.840.113549.1.1.1", "1.2.840.113549.1.1.10", "1.2.840.113549.1.1.11", "1.2.840.113549.1.1.12", "1.2.840.113549.1.1.13"];
    private static readonly HashSet<string> EccOids =
        ["1.2.840.10045.2.1", "1.2.840.10045.3.1.7", "1.3.132.0.34", "1.3.132.0.35", "1.2.840.10045.4.3.2", "1.2.840.10045.4.3.3", "1.2.840.10045.4.3.4"];

    public static IEnumerable<string> Names => All.Select(p => p.Name);
    public static bool Exists(string? name) => All.Any(p => p.Name == name);
    public static bool IsCard(string? name) => All.Any(p => p.Name == name && p.Card);
    public static bool SupportsEcc(string? name) => All.Any(p => p.Name == name && p.Ecc);
    /// <summary>CryptoAPI provider type: 0 for a CNG key storage provider, PROV_RSA_FULL (1) for a CSP.</summary>
    public static int ProvType(string? name) => name?.EndsWith("Key Storage Provider") == true ? 0 : 1;

    public static bool Supports(string name, string oid) =>
        RsaOids.Contains(oid) || (EccOids.Contains(oid) && SupportsEcc(name));
}

/// <summary>A reader of the software card: a subfolder of $ICAPKI2_SOFTCARD_DIR (folder name = reader
/// name). A card is in the reader when the folder holds card.json {"CardName": "...", "CardNumber":
/// "..."}; the card's keys are PKCS#8 PEM files "&lt;container&gt;.key", its certificates *.cer/*.crt/*.der
/// (DER or PEM) and *.pem.</summary>
public sealed record SoftwareCardReader(string ReaderName, string Folder, string? CardName, string? CardNumber)
{
    public bool HasCard => CardName is not null;
}

public static class SoftwareCards
{
    public const string DirVariable = "ICAPKI2_SOFTCARD_DIR";

    public static List<SoftwareCardReader> Readers()
    {
        var root = Environment.GetEnvironmentVariable(DirVariable);
        if (string.IsNullOrWhiteSpace(root) || !Directory.Exists(root)) return [];
        return Directory.GetDirectories(root).Order(StringComparer.Ordinal).Select(Read).ToList();
    }

    private sealed record CardJson(string? CardName, string? CardNumber);
    private static readonly JsonSerializerOptions JsonOptions = new() { PropertyNameCaseInsensitive = true };

    public static SoftwareCardReader? Find(string? readerName) => Readers().FirstOrDefault(r => r.ReaderName == readerName);

    private static SoftwareCardReader Read(string folder)
    {
        var reader = Path.GetFileName(folder);
        var json = Path.Combine(folder, "card.json");
        if (!File.Exists(json)) return new(reader, folder, null, null);
        var card = JsonSerializer.Deserialize<CardJson>(File.ReadAllText(json), JsonOptions);
        return new(reader, folder, card?.CardName ?? "", card?.CardNumber ?? "");
    }
}

/// <summary>Key files: PKCS#8 PEM, one per container. Card keys lie in the reader folder, software keys
/// in &lt;temp&gt;/ICAPKI2-keys/&lt;provider name&gt;/.</summary>
public static class KeyFiles
{
    public static string SoftwareRoot => Path.Combine(Path.GetTempPath(), "ICAPKI2-keys");

    public static string SoftwareFolder(string provider) => Path.Combine(SoftwareRoot, FileName(provider));

    /// <summary>File of a container: characters not allowed in file names (as on Windows) become '_'.</summary>
    public static string KeyPath(string folder, string container) => Path.Combine(folder, FileName(container) + ".key");

    public static string FileName(string name) =>
        string.Concat(name.Select(c => c < ' ' || "<>:\"/\\|?*".Contains(c) ? '_' : c));

    public static void Save(string path, AsymmetricAlgorithm key)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, key.ExportPkcs8PrivateKeyPem());
        if (!OperatingSystem.IsWindows())
            File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite);
    }

    /// <summary>Loads an RSA or EC private key from PEM.</summary>
    public static AsymmetricAlgorithm Load(string path)
    {
        var pem = File.ReadAllText(path);
        var rsa = RSA.Create();
        try { rsa.ImportFromPem(pem); return rsa; }
        catch (Exception e) when (e is CryptographicException or ArgumentException) { rsa.Dispose(); }
        var ec = ECDsa.Create();
        ec.ImportFromPem(pem);
        return ec;
    }

    /// <summary>Key files of a folder with their container names and public keys (SubjectPublicKeyInfo).</summary>
    public static IEnumerable<(string Path, string Container, byte[] Spki)> List(string folder)
    {
        if (!Directory.Exists(folder)) yield break;
        foreach (var path in Directory.GetFiles(folder, "*.key").Order(StringComparer.Ordinal))
        {
            byte[] spki;
            try { using var key = Load(path); spki = key.ExportSubjectPublicKeyInfo(); }
            catch (Exception e) when (e is CryptographicException or ArgumentException) { continue; }
            yield return (path, Path.GetFileNameWithoutExtension(path), spki);
        }
    }
}
