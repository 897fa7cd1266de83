// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): validators of
// the legal-person profiles: qualified seal (identifier required), PSD2 seal (PSD2 identifier, no
// work titles) and the commercial non-personal certificate (identifier optional).
using ICA.CertificateProfiles.Definitions.Common.Bases;
using ICA.CertificateProfiles.Definitions.Common.Seal;
using ICA.CertificateProfiles.Definitions.KC;

namespace ICA.CertificateProfiles.Validators.Validators;

public abstract class OrganizationProfileValidator<TProfile>(bool identifierRequired, bool psd2 = false) : ProfileValidator<TProfile>
    where TProfile : OrganizationProfile
{
    private protected override void Check(TProfile profile, ProfileRules rules)
    {
        rules.CommonName(nameof(profile.CommonName), profile.CommonName?.Data);
        rules.Organization(nameof(profile.Organization), profile.Organization, identifierRequired, psd2);
        rules.Country(nameof(profile.Country), profile.Country?.Data, required: true);
        rules.Address(nameof(profile.Address), profile.Address, required: false, complete: false);
    }
}

public class Q_ESValidator() : OrganizationProfileValidator<Q_ES>(true);

public class PublicNonPersonalCertificateWithOrganizationValidator() : OrganizationProfileValidator<PublicNonPersonalCertificateWithOrganization>(false);

public class Q_ES_PSD2Validator() : OrganizationProfileValidator<Q_ES_PSD2>(true, psd2: true)
{
    private protected override void Check(Q_ES_PSD2 profile, ProfileRules rules)
    {
        base.Check(profile, rules);
        if (profile.Organization?.Titles.Any(t => !string.IsNullOrWhiteSpace(t?.Data)) == true)
        {
            rules.Fail("Organization.Titles", ResKeys.Psd2OrganizationJobTitlesNotNull, "A PSD2 seal must not carry work titles.");
        }
    }
}
