// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): qualified
// website authentication certificates (EV-style subject): CN, O, businessCategory, the
// registration number as serialNumber, jurisdictionCountryName, C and the address; the PSD2
// variant adds the PSD2 identifier as organizationIdentifier.
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.Common.Bases;
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Definitions.QC;

public class QWAC(
    string? commonName,
    string? organizationName,
    string? businessCategory,
    string? organizationIdentifier,
    string? organizationCountry,
    Address? address,
    string? country) : CertificateProfile
{
    public string? CommonName { get; } = commonName;
    public string? OrganizationName { get; } = organizationName;
    public string? BusinessCategory { get; } = businessCategory;
    /// <summary>Registration number of the organisation, written as serialNumber.</summary>
    public string? OrganizationIdentifier { get; } = organizationIdentifier;
    /// <summary>Country of registration, written as jurisdictionCountryName.</summary>
    public string? OrganizationCountry { get; } = organizationCountry;
    public Address? Address { get; } = address;
    public string? Country { get; } = country;

    protected override void AddAttributes(X509NameCollection names)
    {
        Add(names, Oid.COMMON_NAME, CommonName);
        Add(names, Oid.ORGANIZATION_NAME, OrganizationName);
        Add(names, Oid.BUSINESS_CATEGORY, BusinessCategory);
        Add(names, Oid.SERIAL_NUMBER, OrganizationIdentifier, DataType.Printable);
        Add(names, ExOids.JURISDICTION_COUNTRY_NAME, OrganizationCountry, DataType.Printable);
        Add(names, Oid.COUNTRY_NAME, Country, DataType.Printable);
        AddAddress(names, Address);
    }
}

public class QWAC_PSD2(
    string? commonName,
    string? organizationName,
    string? psd2Identifier,
    string? businessCategory,
    string? organizationIdentifier,
    string? organizationCountry,
    Address? address,
    string? country) : QWAC(commonName, organizationName, businessCategory, organizationIdentifier, organizationCountry, address, country)
{
    /// <summary>"PSD" + country + "-" + NCA id + "-" + licence, written as organizationIdentifier.</summary>
    public string? Psd2Identifier { get; } = psd2Identifier;

    protected override void AddAttributes(X509NameCollection names)
    {
        base.AddAttributes(names);
        Add(names, Oid.ORGANIZATION_IDENTIFIER, Psd2Identifier);
    }
}
