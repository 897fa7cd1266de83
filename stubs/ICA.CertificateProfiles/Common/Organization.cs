// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): the
// organisation of a subject with its units and work titles.
namespace ICA.CertificateProfiles.Definitions.Common;

public class Organization(
    OrganizationName? organizationName,
    OrganizationIdentifier? organizationIdentifier,
    List<OrganizationUnitName>? organizationUnitNames = null,
    List<Title>? titles = null)
{
    public OrganizationName? OrganizationName { get; } = organizationName;
    public OrganizationIdentifier? OrganizationIdentifier { get; } = organizationIdentifier;
    public List<OrganizationUnitName> OrganizationUnitNames { get; } = organizationUnitNames ?? [];
    public List<Title> Titles { get; } = titles ?? [];
}
