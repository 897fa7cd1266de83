// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): base of all
// profiles. A profile adds its attributes; the base drops empty values, trims the rest and puts
// them in the subject order CN, pseudonym, G, SN, initials, generation qualifier, C, O, OU, OI,
// title, businessCategory, jurisdictionC, ST, L, street, postalCode, serialNumber (stable within
// one attribute type). This is the order the renewal step gives a subject.
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Definitions.Common.Bases;

public abstract class CertificateProfile
{
    private static readonly string[] SubjectOrder =
    [
        Oid.COMMON_NAME, Oid.PSEUDONYM, Oid.GIVEN_NAME, Oid.SURNAME, Oid.INITIALS, Oid.GENERATION_QUALIFIER,
        Oid.COUNTRY_NAME, Oid.ORGANIZATION_NAME, Oid.ORGANIZATIONAL_UNIT_NAME, Oid.ORGANIZATION_IDENTIFIER,
        Oid.TITLE, Oid.BUSINESS_CATEGORY, ExOids.JURISDICTION_COUNTRY_NAME, Oid.STATE_OR_PROVINCE_NAME,
        Oid.LOCALITY_NAME, Oid.STREET_ADDRESS, Oid.POSTAL_CODE, Oid.SERIAL_NUMBER,
    ];

    public X509NameCollection ToX509NameCollection()
    {
        var names = new X509NameCollection();
        AddAttributes(names);
        return new X509NameCollection(names.OrderBy(n => Rank(n.OID)));
    }

    /// <summary>Adds the profile's attributes in any order; empty values may be passed.</summary>
    protected abstract void AddAttributes(X509NameCollection names);

    protected static void Add(X509NameCollection names, string oid, string? value, DataType type = DataType.Utf8)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            names.Add(new X509Name(oid, value.Trim(), type));
        }
    }

    protected static void Add(X509NameCollection names, X509Name? attribute)
    {
        if (attribute is not null)
        {
            Add(names, attribute.OID, attribute.Data, attribute.Type);
        }
    }

    /// <summary>CN built from degrees and names, G, SN, initials, generation qualifier, C and serial numbers.</summary>
    protected static void AddPerson(X509NameCollection names, Person? person)
    {
        if (person is null)
        {
            return;
        }
        Add(names, Oid.COMMON_NAME, person.FullName);
        Add(names, person.FirstName);
        Add(names, person.LastName);
        Add(names, Oid.INITIALS, person.Initials);
        Add(names, Oid.GENERATION_QUALIFIER, person.GenerationQualifier);
        Add(names, person.Country);
        Add(names, person.SerialNumber);
        Add(names, person.SerialNumber2);
    }

    /// <summary>O, organizationIdentifier, each OU and each work title.</summary>
    protected static void AddOrganization(X509NameCollection names, Organization? organization)
    {
        if (organization is null)
        {
            return;
        }
        Add(names, organization.OrganizationName);
        Add(names, organization.OrganizationIdentifier);
        organization.OrganizationUnitNames.ForEach(ou => Add(names, ou));
        organization.Titles.ForEach(t => Add(names, t));
    }

    protected static void AddAddress(X509NameCollection names, Address? address)
    {
        if (address is null)
        {
            return;
        }
        Add(names, Oid.STREET_ADDRESS, address.Street);
        Add(names, Oid.LOCALITY_NAME, address.City);
        Add(names, Oid.POSTAL_CODE, address.ZipCode);
        Add(names, Oid.STATE_OR_PROVINCE_NAME, address.Province);
    }

    private static int Rank(string oid)
    {
        var index = Array.IndexOf(SubjectOrder, oid);
        return index < 0 ? SubjectOrder.Length : index;
    }
}
