// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): the short
// (RFC 4514 style) names of the subject attributes the profiles write.
namespace ICA.CertificateProfiles.CertificateData;

public static class X509NameShortNameConstants
{
    public static class Names
    {
        public const string CN = "CN";
        public const string SN = "SN";
        public const string SERIALNUMBER = "SERIALNUMBER";
        public const string C = "C";
        public const string L = "L";
        public const string ST = "ST";
        public const string STREET = "STREET";
        public const string O = "O";
        public const string OU = "OU";
        public const string T = "T";
        public const string G = "G";
        public const string PSEUDONYM = "PSEUDONYM";
        public const string ORGANIZATIONIDENTIFIER = "ORGANIZATIONIDENTIFIER";
    }
}
