// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): the argument objects of its operations.
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;

namespace ICA.NET.ICAPKI2.Operations;

/// <summary>List certificates: of one card (ReaderName set), otherwise of the user's store and all
/// present cards.</summary>
public class GetCertData
{
    public bool ReturnIdString { get; set; }
    public CertProperties Properties { get; set; } = CertProperties.ALL;
    public string? ReaderName { get; set; }
    public string? ProviderName { get; set; }
}

public class GetPresentCardData
{
    public string? ProviderName { get; set; }
    public string? ReaderName { get; set; }
}

public class GetPresentCardProvidersData
{
    public List<ProviderType> ProviderTypes { get; set; } = new();
}

/// <summary>Algorithm OIDs (key, curve or signature algorithm) every returned provider must support;
/// empty = all providers.</summary>
public class GetProvidersData
{
    public List<string> SupportedCypherAlgorithmOids { get; set; } = new();
}

public class CreateKeyData
{
    public required string ProviderName { get; init; }
    public string? ReaderName { get; init; }
    public required string ContainerName { get; init; }
    public KeyGenAlgorithm KeyGenAlgorithm { get; init; }
    public KeyGenFlag KeyGenFlag { get; init; }
    public int? RsaKeyLength { get; init; }
    public string? EccCurveOid { get; init; }
}

public class CreateRequestData
{
    public required string ProviderName { get; init; }
    public string? ReaderName { get; init; }
    public required string ContainerName { get; init; }
    public AttributeModel? Attributes { get; init; }
    public KeySpec KeySpec { get; init; }
    public SignatureAlgorithmOid SignatureAlgorithm { get; init; }
    public Padding? Padding { get; init; }
    public required IReadOnlyList<SubjectModel> Subject { get; init; }
}

public class CreateSignData
{
    public required string Data { get; init; }
    public required string SigningCertificatePem { get; init; }
    public string? ProviderName { get; init; }
    public bool DataInBase64 { get; init; }
    public string? ReaderName { get; init; }
}
