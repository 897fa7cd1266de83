// Stand-in for the maker's ICAPKI2 library (ICA.NET.ICAPKI2): computes the property bag of a
// certificate, including the XML dump (TO_XML) that QuariZo's CertificateModel deserialises.
using System.Formats.Asn1;
using System.Globalization;
using System.Numerics;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models.Icapki2CertificateProperties;
using ICA.NET.ICAPKI2.Utils;

namespace ICA.NET.ICAPKI2.Models.CertificateProperties;

public static class CertificatePropertyReader
{
    private const string Sha1 = "1.3.14.3.2.26", Sha256 = "2.16.840.1.101.3.4.2.1", Sha384 = "2.16.840.1.101.3.4.2.2", Sha512 = "2.16.840.1.101.3.4.2.3";

    /// <summary>Properties of <paramref name="cert"/> whose key lies with <paramref name="provider"/> in
    /// container <paramref name="keyName"/> (<paramref name="cardNumber"/> empty when not on a card).
    /// TO_XML is &lt;icapki&gt;&lt;Certificate&gt; with Subject/Issuer/SubjectAltName lists of
    /// &lt;Name OID Type GeneralNameChoice&gt;text&lt;/Name&gt; (Type = ASN.1 universal tag, GeneralNameChoice =
    /// OpenSSL GEN_*), ExtendedKeyUsage/OID, SNDec, SNHex, TimeValid, NotBefore, NotAfter (UTC, ISO 8601),
    /// KeyLength, SubjectKeyID, AuthorityKeyID, SignatureAlgOID, Provider{ProviderName, ProvType, KeySpec,
    /// KeyName}, CertPolicies/Policy@OID and one KeyUsage element per key-usage bit.</summary>
    public static Icapki2Properties Read(X509Certificate2 cert, string provider, string keyName, string cardNumber)
    {
        var ku = cert.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault()?.KeyUsages ?? X509KeyUsageFlags.None;
        var keySpec = (ku & (X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.KeyAgreement)) != 0 ? KeySpec.KeyExchange : KeySpec.Signature;
        var eku = cert.Extensions.OfType<X509EnhancedKeyUsageExtension>().FirstOrDefault()?.EnhancedKeyUsages
            .Cast<System.Security.Cryptography.Oid>().Select(o => o.Value!).ToList() ?? [];
        var policies = Sequence(cert, "2.5.29.32");
        var qcStatements = Sequence(cert, "1.3.6.1.5.5.7.1.3");
        var ski = cert.Extensions.OfType<X509SubjectKeyIdentifierExtension>().FirstOrDefault()?.SubjectKeyIdentifier ?? "";
        var akiBytes = cert.Extensions.OfType<X509AuthorityKeyIdentifierExtension>().FirstOrDefault()?.KeyIdentifier;
        var aki = akiBytes is { } a ? Convert.ToHexString(a.Span) : "";
        var keyLength = KeyLength(cert);
        var (sigOid, hashOid) = SignatureAlgorithm(cert);
        var snDec = new BigInteger(cert.SerialNumberBytes.Span, isUnsigned: true, isBigEndian: true).ToString(CultureInfo.InvariantCulture);
        var now = DateTime.Now;

        static XElement Name(string? oid, int type, string text, int? choice) =>
            new("Name", oid is null ? null : new XAttribute("OID", oid), new XAttribute("Type", type),
                choice is null ? null : new XAttribute("GeneralNameChoice", choice), text);

        var xml = new XElement("icapki", new XElement("Certificate",
            new XElement("Subject", Names(cert.SubjectName.RawData).Select(n => Name(n.Oid, n.Type, n.Text, null))),
            new XElement("Issuer", Names(cert.IssuerName.RawData).Select(n => Name(n.Oid, n.Type, n.Text, null))),
            new XElement("ExtendedKeyUsage", eku.Select(o => new XElement("OID", o))),
            new XElement("SubjectAltName", AltNames(cert).Select(n => Name(n.Oid, n.Type, n.Text, n.Choice))),
            new XElement("SNDec", snDec),
            new XElement("SNHex", cert.SerialNumber),
            new XElement("TimeValid", now >= cert.NotBefore && now <= cert.NotAfter ? "true" : "false"),
            new XElement("NotBefore", cert.NotBefore.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)),
            new XElement("NotAfter", cert.NotAfter.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)),
            new XElement("KeyLength", keyLength),
            new XElement("SubjectKeyID", ski),
            new XElement("AuthorityKeyID", aki),
            new XElement("SignatureAlgOID", sigOid),
            new XElement("Provider", new XElement("ProviderName", provider), new XElement("ProvType", ProviderCatalog.ProvType(provider)),
                new XElement("KeySpec", (int)keySpec), new XElement("KeyName", keyName)),
            new XElement("CertPolicies", policies.Select(p => new XElement("Policy", new XAttribute("OID", p)))),
            Enumerable.Range(0, 16).Select(b => 1 << b).Where(b => ((int)ku & b) != 0).Select(b => new XElement("KeyUsage", b))));

        return new Icapki2Properties
        {
            TO_XML = xml.ToString(),
            SN_DEC = snDec,
            SN_HEX = cert.SerialNumber,
            DAYS_TO_NOTAFTER = Math.Floor((cert.NotAfter - now).TotalDays).ToString(CultureInfo.CurrentCulture),
            NOT_AFTER_SHORTDATE_LOCALTIME = cert.NotAfter.ToString("d", CultureInfo.CurrentCulture),
            ICA_CARDNUMBER = cardNumber,
            CERT_POLICIES = string.Join('|', policies),
            CERT_QCSTATEMENS = string.Join('|', qcStatements),
            KEYLENGTH = keyLength.ToString(CultureInfo.InvariantCulture),
            PROVIDER_NAME = provider,
            SIGNATURE_ALG_OID = sigOid switch
            {
                "1.2.840.113549.1.1.10" => SignatureAlgorithmOid.PSS,
                "1.2.840.113549.1.1.12" => SignatureAlgorithmOid.SHA384_RSA,
                "1.2.840.113549.1.1.13" => SignatureAlgorithmOid.SHA512_RSA,
                "1.2.840.10045.4.3.3" => SignatureAlgorithmOid.SHA384_ECDSA,
                "1.2.840.10045.4.3.4" => SignatureAlgorithmOid.SHA512_ECDSA,
                _ when sigOid.StartsWith("1.2.840.10045.") => SignatureAlgorithmOid.ECDSA_NIST256,
                _ => SignatureAlgorithmOid.SHA256_RSA, // sha256RSA, and the nearest member for others (e.g. sha1RSA)
            },
            SIGNATURE_ALG_HASH_OID = hashOid,
            KEY_SPEC = keySpec,
            KEY_USAGE = (KeyUsage)((int)ku & 0xF8),
        };
    }

    private static int KeyLength(X509Certificate2 cert)
    {
        using var rsa = cert.GetRSAPublicKey();
        if (rsa is not null) return rsa.KeySize;
        using var ec = cert.GetECDsaPublicKey();
        return ec?.KeySize ?? 0;
    }

    /// <summary>Signature algorithm OID and its hash OID (for RSASSA-PSS from the parameters, SHA-1 by
    /// default).</summary>
    private static (string Sig, string Hash) SignatureAlgorithm(X509Certificate2 cert)
    {
        var outer = new AsnReader(cert.RawData, AsnEncodingRules.DER).ReadSequence();
        outer.ReadEncodedValue(); // tbsCertificate
        var alg = outer.ReadSequence();
        var oid = alg.ReadObjectIdentifier();
        var hash = oid switch
        {
            "1.2.840.113549.1.1.5" or "1.2.840.10045.4.1" => Sha1,
            "1.2.840.113549.1.1.11" or "1.2.840.10045.4.3.2" => Sha256,
            "1.2.840.113549.1.1.12" or "1.2.840.10045.4.3.3" => Sha384,
            "1.2.840.113549.1.1.13" or "1.2.840.10045.4.3.4" => Sha512,
            _ => "",
        };
        if (oid == "1.2.840.113549.1.1.10")
        {
            hash = Sha1;
            var pss = alg.HasData ? alg.ReadSequence() : null;
            var hashTag = new Asn1Tag(TagClass.ContextSpecific, 0, true);
            if (pss is not null && pss.HasData && pss.PeekTag().HasSameClassAndValue(hashTag))
                hash = pss.ReadSequence(hashTag).ReadSequence().ReadObjectIdentifier();
        }
        return (oid, hash);
    }

    /// <summary>First OID of each element of a SEQUENCE-OF extension (policies, QC statements).</summary>
    private static List<string> Sequence(X509Certificate2 cert, string extensionOid)
    {
        var ext = cert.Extensions[extensionOid];
        if (ext is null) return [];
        var seq = new AsnReader(ext.RawData, AsnEncodingRules.DER).ReadSequence();
        var oids = new List<string>();
        while (seq.HasData) oids.Add(seq.ReadSequence().ReadObjectIdentifier());
        return oids;
    }

    /// <summary>Attributes of an X.500 Name in order, with the universal tag of each value.</summary>
    private static IEnumerable<(string Oid, int Type, string Text)> Names(ReadOnlyMemory<byte> name)
    {
        var rdns = new AsnReader(name, AsnEncodingRules.DER).ReadSequence();
        var result = new List<(string, int, string)>();
        while (rdns.HasData)
        {
            var set = rdns.ReadSetOf();
            while (set.HasData)
            {
                var atv = set.ReadSequence();
                var oid = atv.ReadObjectIdentifier();
                if (ReadString(atv) is { } s) result.Add((oid, s.Type, s.Text));
            }
        }
        return result;
    }

    private static (int Type, string Text)? ReadString(AsnReader reader)
    {
        var tag = reader.PeekTag();
        if (tag.TagClass == TagClass.Universal && tag.TagValue is 12 or 18 or 19 or 20 or 22 or 26 or 30)
            return (tag.TagValue, reader.ReadCharacterString((UniversalTagNumber)tag.TagValue));
        reader.ReadEncodedValue();
        return null;
    }

    /// <summary>Subject alternative names: otherName (0, value string), rfc822Name (1), dNSName (2) and the
    /// attributes of each directoryName (4); other choices are left out.</summary>
    private static IEnumerable<(string? Oid, int Type, string Text, int Choice)> AltNames(X509Certificate2 cert)
    {
        var result = new List<(string?, int, string, int)>();
        if (cert.Extensions["2.5.29.17"] is not { } ext) return result;
        var names = new AsnReader(ext.RawData, AsnEncodingRules.DER).ReadSequence();
        while (names.HasData)
        {
            var tag = names.PeekTag();
            if (tag.TagClass != TagClass.ContextSpecific) { names.ReadEncodedValue(); continue; }
            switch (tag.TagValue)
            {
                case 0:
                    var other = names.ReadSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true));
                    var oid = other.ReadObjectIdentifier();
                    if (ReadString(other.ReadSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true))) is { } v)
                        result.Add((oid, v.Type, v.Text, 0));
                    break;
                case 1 or 2:
                    result.Add((null, 22, names.ReadCharacterString(UniversalTagNumber.IA5String, new Asn1Tag(TagClass.ContextSpecific, tag.TagValue)), tag.TagValue));
                    break;
                case 4:
                    var dn = names.ReadSequence(new Asn1Tag(TagClass.ContextSpecific, 4, true)).ReadEncodedValue();
                    result.AddRange(Names(dn).Select(n => ((string?)n.Oid, n.Type, n.Text, 4)));
                    break;
                default:
                    names.ReadEncodedValue();
                    break;
            }
        }
        return result;
    }
}
