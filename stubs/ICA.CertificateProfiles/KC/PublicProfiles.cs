// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): commercial
// (non-qualified) certificates of a person, a pseudonym and a legal person.
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.Common.Bases;

namespace ICA.CertificateProfiles.Definitions.KC;

/// <summary>Note the maker's argument order: address first.</summary>
public class PublicPersonalCertificate(Address? address, Person person) : PersonProfile(person, null, address);

public class PublicPersonalCertificateWithOrganization(Person person, Organization organization, Address? address)
    : PersonProfile(person, organization, address);

public class PublicPseudonymCertificate(Pseudonym? pseudonym, CountryName? country, string? serialNumber, Address? address)
    : PseudonymProfile(pseudonym, country, serialNumber, address);

public class PublicNonPersonalCertificateWithOrganization(CommonName? commonName, Organization? organization, CountryName? country, Address? address)
    : OrganizationProfile(commonName, organization, country, address);
