// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): Slovak
// qualified mandate certificate. Subject: the mandatary (CN, G, SN, C, serial numbers, address),
// the employer (O, organizationIdentifier, OU, titles), the mandate type as a title and, unless
// the mandator must stay out of the subject, the mandator as O and organizationIdentifier whose
// values start with "MANDANT" (the summary page tells them from the employer's by that prefix).
using ICA.CertificateProfiles.Definitions.Common.Bases;
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Definitions.Common.Mandat;

public class Q_MA_SK(
    MandataryPersonData mandatary,
    MandataryPersonEmployerData employer,
    MandatorData mandator,
    bool mandantInfoMustNotBeInSubject) : CertificateProfile
{
    public const string MandantPrefix = "MANDANT: ";

    public MandataryPersonData Mandatary { get; } = mandatary;
    public MandataryPersonEmployerData Employer { get; } = employer;
    public MandatorData Mandator { get; } = mandator;
    public bool MandantInfoMustNotBeInSubject { get; } = mandantInfoMustNotBeInSubject;

    protected override void AddAttributes(X509NameCollection names)
    {
        Add(names, Oid.COMMON_NAME, Mandatary?.FullName);
        Add(names, Mandatary?.FirstName);
        Add(names, Mandatary?.LastName);
        Add(names, Mandatary?.Country);
        Add(names, Mandatary?.SerialNumber);
        Add(names, Mandatary?.SerialNumber2);
        Add(names, Mandatary?.Title);
        Add(names, Oid.TITLE, Mandatary?.MandateType);
        AddAddress(names, Mandatary?.Address);

        Add(names, Oid.ORGANIZATION_NAME, Employer?.OrganizationName);
        Add(names, Oid.ORGANIZATION_IDENTIFIER, Employer?.SerialNumber);
        Employer?.OrganizationUnitNames.ForEach(ou => Add(names, ou));
        Employer?.Titles.ForEach(t => Add(names, t));

        if (!MandantInfoMustNotBeInSubject && Mandator is not null)
        {
            if (!string.IsNullOrWhiteSpace(Mandator.OrganizationName))
            {
                Add(names, Oid.ORGANIZATION_NAME, MandantPrefix + Mandator.OrganizationName.Trim());
            }
            if (!string.IsNullOrWhiteSpace(Mandator.OrganizationIdentifier))
            {
                Add(names, Oid.ORGANIZATION_IDENTIFIER, MandantPrefix + Mandator.OrganizationIdentifier.Trim());
            }
        }
    }
}
