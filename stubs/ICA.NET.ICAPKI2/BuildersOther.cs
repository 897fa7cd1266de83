// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): builders of the request extensions.
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.RequestParameters;

namespace ICA.NET.ICAPKI2.Builders.Other;

public class SubjectAlternativeNameBuilder
{
    private readonly SubjectAlternativeNameModel _model = new();

    public SubjectAlternativeNameBuilder SetCritical(bool critical) { _model.Critical = critical; return this; }
    public SubjectAlternativeNameBuilder AddGeneralName(GeneralNameModel name) { _model.GeneralNames.Add(name); return this; }

    /// <summary>Throws ICAPKI2ExceptionFromNet when an entry cannot be encoded (empty value, missing OID,
    /// non-ASCII e-mail or DNS name).</summary>
    public SubjectAlternativeNameModel Build()
    {
        Pkcs10Encoder.EncodeSan(_model);
        return _model;
    }
}

public class KeyUsageBuilder
{
    private bool _critical;
    private readonly List<KeyUsage> _usages = new();

    public KeyUsageBuilder SetCritical(bool critical) { _critical = critical; return this; }
    public KeyUsageBuilder AddKeyUsage(KeyUsage usage) { if (!_usages.Contains(usage)) _usages.Add(usage); return this; }
    public KeyUsageModel Build() => new(_critical, _usages.ToList());
}

public class ExtendedKeyUsageBuilder
{
    private readonly List<string> _oids = new();

    /// <summary>A null or empty OID is skipped.</summary>
    public ExtendedKeyUsageBuilder AddOid(string? oid) { if (!string.IsNullOrWhiteSpace(oid) && !_oids.Contains(oid)) _oids.Add(oid); return this; }
    public ExtendedKeyUsageModel Build() => new(false, _oids.ToList());
}
