// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): validator of the
// Slovak mandate profile. Mandatary: names, country, identity document of type IDC or PAS, an
// optional second identifier, mandate type length; employer: name and identifier; mandator: name
// and identifier (needed also when they go to the SAN instead of the subject).
using ICA.CertificateProfiles.Definitions.Common.Mandat;

namespace ICA.CertificateProfiles.Validators.Validators;

public class Q_MA_SKValidator : ProfileValidator<Q_MA_SK>
{
    private static readonly string[] MandataryDocumentTypes = ["IDC", "PAS"];

    private protected override void Check(Q_MA_SK profile, ProfileRules rules)
    {
        var mandatary = profile.Mandatary;
        rules.PersonNames(nameof(profile.Mandatary), mandatary?.FirstName?.Data, mandatary?.LastName?.Data, mandatary?.FullName ?? "",
            mandatary?.Country?.Data);

        var sn = mandatary?.SerialNumber?.Data;
        rules.PersonIdentifier("Mandatary.SerialNumber", sn, required: true);
        var snType = ProfileRules.PersonIdentifierType(sn);
        if (snType is not null && !MandataryDocumentTypes.Contains(snType))
        {
            rules.Fail("Mandatary.SerialNumber", ResKeys.MandatarIdCardBadType,
                $"The mandatary's identity document must be an ID card (IDC) or a passport (PAS), not {snType}.");
        }
        // The second identifier is optional; given, it must not be blank and must fit.
        if (mandatary?.SerialNumber2 is { } sn2)
        {
            if (rules.Required("Mandatary.SerialNumber2", sn2.Data, ResKeys.MandatarSecondIdEmpty, "Second identifier of the mandatary"))
            {
                rules.MaxLength("Mandatary.SerialNumber2", sn2.Data, ProfileRules.MaxName, ResKeys.MandatarSecondIdLength,
                    "Second identifier of the mandatary");
            }
        }
        rules.MaxLength("Mandatary.MandateType", mandatary?.MandateType, ProfileRules.MaxName, ResKeys.JobTitleLength, "Mandate type");
        rules.MaxLength("Mandatary.Title", mandatary?.Title?.Data, ProfileRules.MaxName, ResKeys.JobTitleLength, "Title");
        rules.Address("Mandatary.Address", mandatary?.Address, required: false, complete: false);

        var employer = profile.Employer;
        rules.Required("Employer.OrganizationName", employer?.OrganizationName, ResKeys.MandatarOrgNameEmpty, "Employer of the mandatary");
        rules.MaxLength("Employer.OrganizationName", employer?.OrganizationName, ProfileRules.MaxName, ResKeys.GenericErr, "Employer name");
        rules.OrgIdentifier("Employer.SerialNumber", employer?.SerialNumber, required: true, emptyKey: ResKeys.MandatarOrgIdEmpty);
        rules.UnitsAndTitles(nameof(profile.Employer), employer?.OrganizationUnitNames, employer?.Titles);

        var mandator = profile.Mandator;
        rules.Required("Mandator.OrganizationName", mandator?.OrganizationName, ResKeys.MandantOrgNameEmpty, "Mandator (organization name)");
        rules.MaxLength("Mandator.OrganizationName", mandator?.OrganizationName, ProfileRules.MaxName - Q_MA_SK.MandantPrefix.Length,
            ResKeys.GenericErr, "Mandator name");
        rules.OrgIdentifier("Mandator.OrganizationIdentifier", mandator?.OrganizationIdentifier, required: true, emptyKey: ResKeys.MandantOrgIdEmpty);
    }
}
