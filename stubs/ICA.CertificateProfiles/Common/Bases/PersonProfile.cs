// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): base of the
// natural-person profiles (person, optional organisation, optional address).
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Definitions.Common.Bases;

public abstract class PersonProfile(Person person, Organization? organization, Address? address) : CertificateProfile
{
    public Person Person { get; } = person;
    public Organization? Organization { get; } = organization;
    public Address? Address { get; } = address;

    protected override void AddAttributes(X509NameCollection names)
    {
        AddPerson(names, Person);
        AddOrganization(names, Organization);
        AddAddress(names, Address);
    }
}
