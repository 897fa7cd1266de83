// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): the three
// parties of a Slovak mandate certificate: the mandatary (person), the mandatary's employer and
// the mandator (mandant).
namespace ICA.CertificateProfiles.Definitions.Common.Mandat;

public class MandataryPersonData(
    GiveName? givenName,
    Surname? surname,
    string? mandateType,
    SerialNumber? serialNumber,
    SerialNumber? serialNumber2,
    Address? address,
    CountryName? country,
    Title? title)
{
    public GiveName? FirstName { get; } = givenName;
    public Surname? LastName { get; } = surname;
    public string? MandateType { get; } = mandateType;
    public SerialNumber? SerialNumber { get; } = serialNumber;
    public SerialNumber? SerialNumber2 { get; } = serialNumber2;
    public Address? Address { get; } = address;
    public CountryName? Country { get; } = country;
    public Title? Title { get; } = title;

    public string FullName => string.Join(" ", new[] { FirstName?.Data, LastName?.Data }
        .Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x!.Trim()));
}

public class MandataryPersonEmployerData(
    string? organizationName,
    string? serialNumber,
    List<OrganizationUnitName>? organizationUnitNames,
    List<Title>? titles)
{
    public string? OrganizationName { get; } = organizationName;
    /// <summary>Identifier of the employer ("NTRSK-12345678"), written as organizationIdentifier.</summary>
    public string? SerialNumber { get; } = serialNumber;
    public List<OrganizationUnitName> OrganizationUnitNames { get; } = organizationUnitNames ?? [];
    public List<Title> Titles { get; } = titles ?? [];
}

public class MandatorData(string? organizationName, string? organizationIdentifier)
{
    public string? OrganizationName { get; } = organizationName;
    public string? OrganizationIdentifier { get; } = organizationIdentifier;
}
