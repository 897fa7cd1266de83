// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): the postal
// address of a subject (street 2.5.4.9, locality 2.5.4.7, postal code 2.5.4.17, province 2.5.4.8).
namespace ICA.CertificateProfiles.Definitions.Common;

public class Address(string? street, string? city, string? zipCode, string? province)
{
    public string? Street { get; } = street;
    public string? City { get; } = city;
    public string? ZipCode { get; } = zipCode;
    public string? Province { get; } = province;
}
