// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): its enums. Where the callers spell a
// member in several ways, the spellings are aliases with equal values.
namespace ICA.NET.ICAPKI2.Enums;

public enum GuiOptions { NONE = 0 }

public enum InitOptions { NONE = 0 }

/// <summary>Signature algorithm of a request or certificate. Order matters: callers compare by range
/// (RSA members 0..3, ECDSA members 4..6).</summary>
public enum SignatureAlgorithmOid
{
    /// <summary>RSASSA-PSS (1.2.840.113549.1.1.10), SHA-256 unless a PSS hash is given elsewhere.</summary>
    PSS = 0, RSA_2Hash_256 = PSS,
    /// <summary>sha256WithRSAEncryption (1.2.840.113549.1.1.11).</summary>
    SHA256_RSA = 1, RSA_SHA256 = SHA256_RSA, RSA_1Hash_256 = SHA256_RSA,
    /// <summary>sha384WithRSAEncryption (1.2.840.113549.1.1.12).</summary>
    SHA384_RSA = 2, RSA_2Hash_384 = SHA384_RSA,
    /// <summary>sha512WithRSAEncryption (1.2.840.113549.1.1.13).</summary>
    SHA512_RSA = 3, RSA_2Hash_512 = SHA512_RSA,
    /// <summary>ecdsa-with-SHA256 (1.2.840.10045.4.3.2).</summary>
    ECDSA_NIST256 = 4, ECC_X9_62_256 = ECDSA_NIST256,
    /// <summary>ecdsa-with-SHA384 (1.2.840.10045.4.3.3).</summary>
    SHA384_ECDSA = 5,
    /// <summary>ecdsa-with-SHA512 (1.2.840.10045.4.3.4).</summary>
    SHA512_ECDSA = 6, ECDSA_NIST512 = SHA512_ECDSA, ECC_X9_62_512 = SHA512_ECDSA,
}

public enum KeyGenAlgorithm
{
    Rsa = 0, RSA = Rsa, RsaPkcs1 = Rsa,
    Ecc = 1, ECC = Ecc, EcDsaP256 = Ecc,
}

/// <summary>Key generation flags. Honoured here: OverwriteExistingKeys (otherwise an existing container
/// is an error). The others are recorded by the caller's choice only: a software key file has no
/// export policy, PIN cache or UI protection, and the Uses* key-usage hints need no action.</summary>
[Flags]
public enum KeyGenFlag
{
    None = 0, GENERATE_NO_FLAGS = None, GENERATE_NON_EXPORTABLE = None,
    ExportableKey = 0x1, AllowKeyExport = ExportableKey, SoftwareProtKeyExportable = ExportableKey,
    StrongKeyProtection = 0x2, SoftwareProtKeyStrong = StrongKeyProtection,
    OverwriteExistingKeys = 0x4,
    PinCacheMode = 0x8,
    UsesDigitalSignatureKeyUsage = 0x10,
    UsesNonRepudiationKeyUsage = 0x20,
    UsesDataEncipherment = 0x40,
}

/// <summary>CryptoAPI key spec.</summary>
[Flags]
public enum KeySpec
{
    None = 0,
    KeyExchange = 1, AT_KEYEXCHANGE = KeyExchange,
    Signature = 2, AT_SIGNATURE = Signature,
}

/// <summary>X.509 key usage bits, valued as X509KeyUsageFlags. Every member is one bit (callers
/// enumerate all members against a certificate's usage).</summary>
[Flags]
public enum KeyUsage
{
    DigitalSignature = 0x80,
    NonRepudiation = 0x40,
    KeyEncipherment = 0x20,
    DataEncipherment = 0x10,
    KeyAgreement = 0x08,
}

public enum Padding { Pkcs1 = 0, Pss = 1 }

/// <summary>GeneralName choice, numbered as OpenSSL's GEN_* (the certificate XML carries these numbers). Each value's
/// first name is the one ToString gives (the string keys OpenSslGeneralNameType_* use it); the others are aliases.</summary>
public enum OpenSslGeneralNameType
{
    OTHERNAME = 0, OtherName = OTHERNAME,
    EMAIL = 1, Email = EMAIL, EmailId = EMAIL, Mail = EMAIL, Rfc822Name = EMAIL,
    DNS = 2, DnsName = DNS,
    DIRNAME = 4, DirectoryName = DIRNAME,
}

/// <summary>ASN.1 string type, numbered as OpenSSL's V_ASN1_* (= the universal tag number).</summary>
public enum OpenSslDataType
{
    V_ASN1_UTF8STRING = 12,
    V_ASN1_PRINTABLESTRING = 19,
    V_ASN1_IA5STRING = 22,
}

public enum ProviderType { SMARTCARD = 1 }

/// <summary>Which certificate properties to fill; this stand-in always fills all of them.</summary>
[Flags]
public enum CertProperties : long { ALL = 0x1FFFFFFFFL }
