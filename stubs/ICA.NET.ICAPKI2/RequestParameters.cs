// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): the PKCS#10 request encoding (subject
// with its string types, key usage, extended key usage, subject alternative names, private attributes,
// signature algorithm and padding), written with System.Formats.Asn1 and CertificateRequest.
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Exceptions;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Operations;

namespace ICA.NET.ICAPKI2.RequestParameters;

public static class Pkcs10Encoder
{
    // The maker's private request attributes. Their real OIDs are not in this repository, so they are
    // placed under 1.3.6.1.4.1.32473, the private-enterprise arc IANA reserves for examples (RFC 5612):
    // replace them with the maker's OIDs when known. Each value is an ASN.1 BOOLEAN.
    public const string SecureStoreCardInfoOid = "1.3.6.1.4.1.32473.1.1";
    public const string EopCardInfoOid = "1.3.6.1.4.1.32473.1.2";
    public const string ConsentVerifyIszrOid = "1.3.6.1.4.1.32473.1.3";

    /// <summary>Builds the PKCS#10 request of <paramref name="data"/> signed by <paramref name="key"/>
    /// and returns its DER.</summary>
    public static byte[] CreateSigningRequest(CreateRequestData data, AsymmetricAlgorithm key)
    {
        var subject = new X500DistinguishedName(EncodeSubject(data.Subject));
        var hash = HashFor(data.SignatureAlgorithm, key);
        var request = key switch
        {
            RSA rsa => new CertificateRequest(subject, rsa, hash,
                data.SignatureAlgorithm == SignatureAlgorithmOid.PSS || data.Padding == Padding.Pss
                    ? RSASignaturePadding.Pss : RSASignaturePadding.Pkcs1),
            ECDsa ec => new CertificateRequest(subject, ec, hash),
            _ => throw new ICAPKI2ExceptionFromNet("Unsupported key type."),
        };

        var ext = data.Attributes?.RequestedExtensions;
        if (ext?.KeyUsage is { } ku && ku.Values.Any())
            request.CertificateExtensions.Add(new X509KeyUsageExtension(
                (X509KeyUsageFlags)ku.Values.Aggregate(0, (a, u) => a | (int)u), ku.Critical));
        if (ext?.ExtendedKeyUsage is { } eku && eku.OidValues.Count > 0)
        {
            var oids = new OidCollection();
            foreach (var oid in eku.OidValues) oids.Add(new Oid(oid));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(oids, eku.Critical));
        }
        if (EncodeSan(ext?.SubjectAlternativeName) is { } san)
            request.CertificateExtensions.Add(san);

        AddFlag(request, SecureStoreCardInfoOid, data.Attributes?.SecureStoreCardInfo);
        AddFlag(request, EopCardInfoOid, data.Attributes?.EopCardInfo);
        if (data.Attributes?.IcaConsentVerifyIszr is { } consent)
        {
            var w = new AsnWriter(AsnEncodingRules.DER);
            w.WriteCharacterString(UniversalTagNumber.UTF8String, consent);
            request.OtherRequestAttributes.Add(new AsnEncodedData(ConsentVerifyIszrOid, w.Encode()));
        }
        return request.CreateSigningRequest();
    }

    /// <summary>Hash of a signature algorithm. An EC key asked for an RSA member (e.g. PSS) gets the
    /// hash that matches its curve size.</summary>
    public static HashAlgorithmName HashFor(SignatureAlgorithmOid algorithm, AsymmetricAlgorithm key) =>
        key is ECDsa && algorithm < SignatureAlgorithmOid.ECDSA_NIST256
            ? key.KeySize switch { > 384 => HashAlgorithmName.SHA512, > 256 => HashAlgorithmName.SHA384, _ => HashAlgorithmName.SHA256 }
            : algorithm switch
            {
                SignatureAlgorithmOid.SHA384_RSA or SignatureAlgorithmOid.SHA384_ECDSA => HashAlgorithmName.SHA384,
                SignatureAlgorithmOid.SHA512_RSA or SignatureAlgorithmOid.SHA512_ECDSA => HashAlgorithmName.SHA512,
                _ => HashAlgorithmName.SHA256,
            };

    /// <summary>DER of an X.500 Name: one RDN per item, in order, each value in its own string type.</summary>
    public static byte[] EncodeSubject(IEnumerable<SubjectModel> items)
    {
        var w = new AsnWriter(AsnEncodingRules.DER);
        using (w.PushSequence())
            foreach (var item in items)
                WriteAttribute(w, item.Oid, item.Data, (int)item.Type);
        return w.Encode();
    }

    /// <summary>The subjectAltName extension, or null for no names. Throws ICAPKI2ExceptionFromNet for an
    /// entry that cannot be encoded.</summary>
    public static X509Extension? EncodeSan(SubjectAlternativeNameModel? san)
    {
        if (san is null || san.GeneralNames.Count == 0) return null;
        var w = new AsnWriter(AsnEncodingRules.DER);
        using (w.PushSequence())
        {
            foreach (var name in san.GeneralNames)
            {
                if (string.IsNullOrEmpty(name.Data))
                    throw new ICAPKI2ExceptionFromNet($"Subject alternative name {name.Type} has no value.");
                if (name.Type is OpenSslGeneralNameType.OtherName or OpenSslGeneralNameType.DirectoryName && string.IsNullOrWhiteSpace(name.OID))
                    throw new ICAPKI2ExceptionFromNet($"Subject alternative name {name.Type} needs an OID.");
                Guard(() =>
                {
                    switch (name.Type)
                    {
                        case OpenSslGeneralNameType.Email:
                        case OpenSslGeneralNameType.DnsName:
                            w.WriteCharacterString(UniversalTagNumber.IA5String, name.Data, new Asn1Tag(TagClass.ContextSpecific, (int)name.Type));
                            break;
                        case OpenSslGeneralNameType.OtherName: // [0] { type-id, [0] EXPLICIT value }
                            using (w.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true)))
                            {
                                w.WriteObjectIdentifier(name.OID!);
                                using (w.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true)))
                                    WriteString(w, (int)name.DataType, name.Data);
                            }
                            break;
                        case OpenSslGeneralNameType.DirectoryName: // [4] EXPLICIT Name with one attribute
                            using (w.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 4, true)))
                            using (w.PushSequence())
                                WriteAttribute(w, name.OID!, name.Data, (int)name.DataType);
                            break;
                        default:
                            throw new ICAPKI2ExceptionFromNet($"Subject alternative name type {(int)name.Type} is not supported.");
                    }
                }, $"subject alternative name {name.Type} '{name.Data}'");
            }
        }
        return new X509Extension("2.5.29.17", w.Encode(), san.Critical);
    }

    private static void WriteAttribute(AsnWriter w, string oid, string value, int stringType) => Guard(() =>
    {
        using (w.PushSetOf())
        using (w.PushSequence())
        {
            w.WriteObjectIdentifier(oid);
            WriteString(w, stringType, value);
        }
    }, $"attribute {oid} '{value}'");

    /// <summary>Writes a string with the universal tag number given (OpenSSL V_ASN1_* numbering);
    /// unknown numbers give UTF8String.</summary>
    private static void WriteString(AsnWriter w, int tag, string value) =>
        w.WriteCharacterString(tag switch
        {
            18 => UniversalTagNumber.NumericString,
            19 => UniversalTagNumber.PrintableString,
            22 => UniversalTagNumber.IA5String,
            26 => UniversalTagNumber.VisibleString,
            30 => UniversalTagNumber.BMPString,
            _ => UniversalTagNumber.UTF8String,
        }, value ?? "");

    private static void AddFlag(CertificateRequest request, string oid, bool? value)
    {
        if (value is null) return;
        var w = new AsnWriter(AsnEncodingRules.DER);
        w.WriteBoolean(value.Value);
        request.OtherRequestAttributes.Add(new AsnEncodedData(oid, w.Encode()));
    }

    private static void Guard(Action write, string what)
    {
        try { write(); }
        catch (Exception e) when (e is not ICAPKI2ExceptionFromNet)
        {
            throw new ICAPKI2ExceptionFromNet($"Cannot encode {what}: {e.Message}", e);
        }
    }
}
