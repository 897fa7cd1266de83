// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): base of the
// pseudonym profiles. The pseudonym is written both as CN and as pseudonym (2.5.4.65).
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Definitions.Common.Bases;

public abstract class PseudonymProfile(Pseudonym? pseudonym, CountryName? country, string? serialNumber, Address? address)
    : CertificateProfile
{
    public Pseudonym? Pseudonym { get; } = pseudonym;
    public CountryName? Country { get; } = country;
    public string? SerialNumber { get; } = serialNumber;
    public Address? Address { get; } = address;

    protected override void AddAttributes(X509NameCollection names)
    {
        Add(names, Oid.COMMON_NAME, Pseudonym?.Data);
        Add(names, Pseudonym);
        Add(names, Country);
        Add(names, Oid.SERIAL_NUMBER, SerialNumber, DataType.Printable);
        AddAddress(names, Address);
    }
}
