// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): the property bag of a listed
// certificate, its certificate-interconnection part, and the Let extension the callers use.
using ICA.NET.ICAPKI2.Enums;

namespace ICA.NET.ICAPKI2.Models.Icapki2CertificateProperties;

/// <summary>Properties of a certificate, named as the native library names them. Computed from the
/// certificate by CertificatePropertyReader.</summary>
public class Icapki2Properties
{
    /// <summary>XML dump, root &lt;icapki&gt;&lt;Certificate&gt;…, see CertificatePropertyReader.</summary>
    public string TO_XML { get; set; } = "";
    public string SN_DEC { get; set; } = "";
    public string SN_HEX { get; set; } = "";
    public string DAYS_TO_NOTAFTER { get; set; } = "";
    public string NOT_AFTER_SHORTDATE_LOCALTIME { get; set; } = "";
    /// <summary>Card number of the card holding the certificate; empty for the certificate store.</summary>
    public string ICA_CARDNUMBER { get; set; } = "";
    /// <summary>Policy OIDs joined with '|'.</summary>
    public string CERT_POLICIES { get; set; } = "";
    /// <summary>QC statement OIDs joined with '|'.</summary>
    public string CERT_QCSTATEMENS { get; set; } = "";
    /// <summary>RSA modulus bits or EC curve bits (256/384/521).</summary>
    public string KEYLENGTH { get; set; } = "";
    public string PROVIDER_NAME { get; set; } = "";
    public SignatureAlgorithmOid SIGNATURE_ALG_OID { get; set; }
    public string SIGNATURE_ALG_HASH_OID { get; set; } = "";
    public KeySpec KEY_SPEC { get; set; }
    public KeyUsage KEY_USAGE { get; set; }
    public CertInterconnection CERT_INTERCON { get; set; } = new();
}

/// <summary>Pairing of twin certificates issued together. Nothing in a certificate that this stand-in
/// can read says so, so every certificate comes out unpaired (CertCount 0, no master request id).</summary>
public class CertInterconnection
{
    public int CertCount { get; set; }
    public int IsMasterCert { get; set; }
    public string? MasterCertRequestId { get; set; }
}

public static class LetExtensions
{
    /// <summary>Applies <paramref name="func"/> to the value (Kotlin-style let).</summary>
    public static TResult Let<T, TResult>(this T value, Func<T, TResult> func) => func(value);
}
