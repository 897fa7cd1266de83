// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): the natural
// person of a subject. Degrees are not subject attributes; they only shape the common name.
namespace ICA.CertificateProfiles.Definitions.Common;

public class Person(
    string? titleBefore,
    string? titleAfter,
    GiveName? givenName,
    Surname? surname,
    CountryName? country,
    SerialNumber? serialNumber,
    SerialNumber? serialNumber2 = null,
    string? initials = null,
    string? generationQualifier = null)
{
    public string? DegreeBeforeName { get; } = titleBefore;
    public string? DegreeAfterName { get; } = titleAfter;
    public GiveName? FirstName { get; } = givenName;
    public Surname? LastName { get; } = surname;
    public CountryName? Country { get; } = country;
    public SerialNumber? SerialNumber { get; } = serialNumber;
    public SerialNumber? SerialNumber2 { get; } = serialNumber2;
    public string? Initials { get; } = initials;
    public string? GenerationQualifier { get; } = generationQualifier;

    /// <summary>"Ing. Jan Novák, Ph.D.": degree before, given name, surname, then ", degree after".</summary>
    public string FullName
    {
        get
        {
            var name = string.Join(" ", new[] { DegreeBeforeName, FirstName?.Data, LastName?.Data }
                .Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x!.Trim()));
            return string.IsNullOrWhiteSpace(DegreeAfterName) ? name : $"{name}, {DegreeAfterName.Trim()}";
        }
    }
}
