// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): the ASN.1 string
// type of a subject attribute, numbered as OpenSSL's V_ASN1_* tags.
namespace ICA.CertificateProfiles.Definitions.X509Names;

public enum DataType
{
    Utf8 = 12,
    Printable = 19,
    Ia5 = 22,
}
