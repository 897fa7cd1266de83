// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): qualified
// electronic seal of a legal person, plain and PSD2 (organisation identifier "PSDxx-NCA-id").
using ICA.CertificateProfiles.Definitions.Common.Bases;

namespace ICA.CertificateProfiles.Definitions.Common.Seal;

public class Q_ES(CommonName? commonName, Organization? organization, CountryName? country, Address? address)
    : OrganizationProfile(commonName, organization, country, address);

public class Q_ES_PSD2(string? commonName, Organization? organization, string? country, Address? address)
    : OrganizationProfile(commonName, organization, country, address);
