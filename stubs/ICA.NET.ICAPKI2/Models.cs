// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): the data models its operations take
// and return.
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models.Icapki2CertificateProperties;

namespace ICA.NET.ICAPKI2.Models;

/// <summary>A cryptographic provider (CSP/KSP) by name.</summary>
public class Provider
{
    public string Name { get; set; } = "";
}

/// <summary>A card provider: a provider together with a reader holding a card.</summary>
public class CardProvider
{
    public string Name { get; set; } = "";
    public string ReaderName { get; set; } = "";
    public string CardName { get; set; } = "";
    public string CardNumber { get; set; } = "";
}

/// <summary>Identity of the card in a reader; both strings are empty when the reader holds no card.</summary>
public class Card
{
    public string CardName { get; set; } = "";
    public string CardNumber { get; set; } = "";
}

/// <summary>A certificate found by GetCertAsync, with its PEM and computed properties.</summary>
public class Icapki2Certificate
{
    public string X509Pem { get; set; } = "";
    public Icapki2Properties Properties { get; set; } = new();
}

/// <summary>One subject alternative name. DirectoryName items are one attribute each (OID + value);
/// OtherName items carry the type-id OID (e.g. 1.3.6.1.4.1.311.20.2.3 UPN).</summary>
public class GeneralNameModel(OpenSslGeneralNameType type, string data,
    OpenSslDataType dataType = OpenSslDataType.V_ASN1_UTF8STRING, string? oid = null)
{
    public OpenSslGeneralNameType Type { get; } = type;
    public string Data { get; } = data;
    public OpenSslDataType DataType { get; } = dataType;
    public string? OID { get; } = oid;
}

public class SubjectAlternativeNameModel
{
    public bool Critical { get; set; }
    public List<GeneralNameModel> GeneralNames { get; set; } = new();
}

public class KeyUsageModel(bool critical, List<KeyUsage> usage)
{
    public bool Critical { get; } = critical;
    public IEnumerable<KeyUsage> Values { get; } = usage ?? new();
}

public class ExtendedKeyUsageModel(bool critical, List<string> oids)
{
    public bool Critical { get; } = critical;
    public List<string> OidValues { get; } = oids ?? new();
}

/// <summary>The extensions asked for in the request (extensionRequest attribute); any may be null.</summary>
public class RequestedExtensionsModel(SubjectAlternativeNameModel? subjectAlternativeName,
    ExtendedKeyUsageModel? extendedKeyUsage, KeyUsageModel? keyUsage)
{
    public SubjectAlternativeNameModel? SubjectAlternativeName { get; } = subjectAlternativeName;
    public ExtendedKeyUsageModel? ExtendedKeyUsage { get; } = extendedKeyUsage;
    public KeyUsageModel? KeyUsage { get; } = keyUsage;
}

/// <summary>Extra request attributes: the maker's private flags (written only when not null) and the
/// requested extensions.</summary>
public class AttributeModel(bool? secureStoreCardInfo, bool? eopCardInfo, RequestedExtensionsModel? requestedExtensions,
    string? icaConsentVerifyIszr = null)
{
    public bool? SecureStoreCardInfo { get; } = secureStoreCardInfo;
    public bool? EopCardInfo { get; } = eopCardInfo;
    public RequestedExtensionsModel? RequestedExtensions { get; } = requestedExtensions;
    /// <summary>The text of the consent to verification in ISZR; null leaves the attribute out.</summary>
    public string? IcaConsentVerifyIszr { get; } = icaConsentVerifyIszr;
}

/// <summary>One subject attribute, in request order, with its ASN.1 string type.</summary>
public class SubjectModel(string oid, string data, DataType type)
{
    public string Oid { get; } = oid;
    public string Data { get; } = data;
    public DataType Type { get; } = type;
}
