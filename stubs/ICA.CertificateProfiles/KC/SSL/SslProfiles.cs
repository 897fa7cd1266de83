// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): TLS server
// certificates, domain validated (CN, optional C) and organisation validated (CN, C, O, address).
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.Common.Bases;
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Definitions.KC.SSL;

public class SSL_DV(CommonName? commonName, CountryName? country) : CertificateProfile
{
    public CommonName? CommonName { get; } = commonName;
    public CountryName? Country { get; } = country;

    protected override void AddAttributes(X509NameCollection names)
    {
        Add(names, CommonName);
        Add(names, Country);
    }
}

public class SSL_OV(CommonName? commonName, CountryName? country, OrganizationName? organizationName, Address? address)
    : SSL_DV(commonName, country)
{
    public OrganizationName? OrganizationName { get; } = organizationName;
    public Address? Address { get; } = address;

    protected override void AddAttributes(X509NameCollection names)
    {
        base.AddAttributes(names);
        Add(names, OrganizationName);
        AddAddress(names, Address);
    }
}
