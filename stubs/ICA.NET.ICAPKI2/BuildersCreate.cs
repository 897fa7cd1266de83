// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): fluent builders of the operation data.
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Exceptions;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Operations;

namespace ICA.NET.ICAPKI2.Builders.Create;

public class CreateKeyDataBuilder
{
    private string? _provider, _reader, _container, _curve;
    private KeyGenAlgorithm _alg;
    private KeyGenFlag _flag;
    private int? _rsaLength;

    public CreateKeyDataBuilder SetProviderName(string providerName) { _provider = providerName; return this; }
    public CreateKeyDataBuilder SetReaderName(string? readerName) { _reader = readerName; return this; }
    public CreateKeyDataBuilder SetKeyGenAlgorithm(KeyGenAlgorithm algorithm) { _alg = algorithm; return this; }
    public CreateKeyDataBuilder SetKeyGenFlag(KeyGenFlag flag) { _flag = flag; return this; }
    public CreateKeyDataBuilder SetRsaKeyLength(int? length) { _rsaLength = length; return this; }
    public CreateKeyDataBuilder SetEccCurveOid(string? curveOid) { _curve = curveOid; return this; }
    public CreateKeyDataBuilder SetContainerName(string containerName) { _container = containerName; return this; }

    public CreateKeyData Build()
    {
        if (_alg == KeyGenAlgorithm.Rsa && _rsaLength is not > 0)
            throw new ICAPKI2ExceptionFromNet("RSA key length is not set.");
        if (_alg == KeyGenAlgorithm.Ecc && string.IsNullOrWhiteSpace(_curve))
            throw new ICAPKI2ExceptionFromNet("ECC curve OID is not set.");
        return new CreateKeyData
        {
            ProviderName = Required(_provider, "Provider name"), ReaderName = _reader,
            ContainerName = Required(_container, "Container name"), KeyGenAlgorithm = _alg, KeyGenFlag = _flag,
            RsaKeyLength = _rsaLength, EccCurveOid = _curve,
        };
    }

    internal static string Required(string? value, string what) =>
        string.IsNullOrWhiteSpace(value) ? throw new ICAPKI2ExceptionFromNet($"{what} is not set.") : value;
}

public class CreateRequestDataBuilder
{
    private string? _provider, _reader, _container;
    private AttributeModel? _attributes;
    private KeySpec _keySpec;
    private SignatureAlgorithmOid _sigAlg;
    private Padding? _padding;
    private readonly List<SubjectModel> _subject = new();

    public CreateRequestDataBuilder SetProviderName(string providerName) { _provider = providerName; return this; }
    public CreateRequestDataBuilder SetReaderName(string? readerName) { _reader = readerName; return this; }
    public CreateRequestDataBuilder SetAttributes(AttributeModel attributes) { _attributes = attributes; return this; }
    public CreateRequestDataBuilder SetKeySpec(KeySpec keySpec) { _keySpec = keySpec; return this; }
    public CreateRequestDataBuilder SetContainerName(string containerName) { _container = containerName; return this; }
    public CreateRequestDataBuilder SetSignatureAlgorithmOid(SignatureAlgorithmOid algorithm) { _sigAlg = algorithm; return this; }
    public CreateRequestDataBuilder SetPadding(Padding padding) { _padding = padding; return this; }
    public CreateRequestDataBuilder AddSubjectItem(SubjectModel item) { _subject.Add(item); return this; }

    public CreateRequestData Build() => new()
    {
        ProviderName = CreateKeyDataBuilder.Required(_provider, "Provider name"), ReaderName = _reader,
        ContainerName = CreateKeyDataBuilder.Required(_container, "Container name"), Attributes = _attributes,
        KeySpec = _keySpec, SignatureAlgorithm = _sigAlg, Padding = _padding, Subject = _subject.ToList(),
    };
}

public class CreateSignDataBuilder
{
    private string? _data, _certPem, _provider, _reader;
    private bool _base64;

    public CreateSignDataBuilder SetData(string data) { _data = data; return this; }
    public CreateSignDataBuilder SetSigninCertificatePem(string pem) { _certPem = pem; return this; }
    public CreateSignDataBuilder SetProviderName(string? providerName) { _provider = providerName; return this; }
    public CreateSignDataBuilder SetDataInBase64(bool dataInBase64) { _base64 = dataInBase64; return this; }
    public CreateSignDataBuilder SetReaderName(string? readerName) { _reader = readerName; return this; }

    public CreateSignData Build() => new()
    {
        Data = _data ?? throw new ICAPKI2ExceptionFromNet("Data to sign is not set."),
        SigningCertificatePem = CreateKeyDataBuilder.Required(_certPem, "Signing certificate"),
        ProviderName = _provider, DataInBase64 = _base64, ReaderName = _reader,
    };
}
