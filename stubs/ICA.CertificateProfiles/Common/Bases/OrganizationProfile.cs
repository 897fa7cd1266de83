// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): base of the
// profiles of a legal person (seal, server): CN, organisation, country, optional address.
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Definitions.Common.Bases;

public abstract class OrganizationProfile(CommonName? commonName, Organization? organization, CountryName? country, Address? address)
    : CertificateProfile
{
    public CommonName? CommonName { get; } = commonName;
    public Organization? Organization { get; } = organization;
    public CountryName? Country { get; } = country;
    public Address? Address { get; } = address;

    protected override void AddAttributes(X509NameCollection names)
    {
        Add(names, CommonName);
        AddOrganization(names, Organization);
        Add(names, Country);
        AddAddress(names, Address);
    }
}
