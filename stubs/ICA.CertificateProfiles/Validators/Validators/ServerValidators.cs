// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): validators of
// the website profiles. SSL DV: domain CN (wildcard allowed), optional country. SSL OV: also
// country, organisation name and locality. QWAC (EV rules): CN without wildcard, organisation,
// business category, registration number (IČO for CZ/SK), jurisdiction country, country and a
// full address; the PSD2 variant also the PSD2 identifier.
using ICA.CertificateProfiles.Definitions.KC.SSL;
using ICA.CertificateProfiles.Definitions.QC;

namespace ICA.CertificateProfiles.Validators.Validators;

public class SSL_DVValidator : ProfileValidator<SSL_DV>
{
    private protected override void Check(SSL_DV profile, ProfileRules rules)
    {
        rules.SslCommonName(nameof(profile.CommonName), profile.CommonName?.Data, wildcardAllowed: true);
        rules.Country(nameof(profile.Country), profile.Country?.Data, required: false);
    }
}

public class SSL_OVValidator : ProfileValidator<SSL_OV>
{
    private protected override void Check(SSL_OV profile, ProfileRules rules)
    {
        rules.SslCommonName(nameof(profile.CommonName), profile.CommonName?.Data, wildcardAllowed: true);
        rules.Country(nameof(profile.Country), profile.Country?.Data, required: true);
        rules.Required(nameof(profile.OrganizationName), profile.OrganizationName?.Data, ResKeys.OrgNameIsEmpty, "Organization name");
        rules.MaxLength(nameof(profile.OrganizationName), profile.OrganizationName?.Data, ProfileRules.MaxName, ResKeys.GenericErr, "Organization name");
        rules.Address(nameof(profile.Address), profile.Address, required: true, complete: false);
    }
}

public class QwacValidator : ProfileValidator<QWAC>
{
    private protected override void Check(QWAC profile, ProfileRules rules)
    {
        rules.SslCommonName(nameof(profile.CommonName), profile.CommonName, wildcardAllowed: false);
        rules.Required(nameof(profile.OrganizationName), profile.OrganizationName, ResKeys.OrgNameIsEmpty, "Organization name");
        rules.MaxLength(nameof(profile.OrganizationName), profile.OrganizationName, ProfileRules.MaxName, ResKeys.GenericErr, "Organization name");
        rules.BusinessCategory(nameof(profile.BusinessCategory), profile.BusinessCategory);
        if (rules.Required(nameof(profile.OrganizationIdentifier), profile.OrganizationIdentifier, ResKeys.OrgIdentifierIsEmpty,
                "Registration number of the organization"))
        {
            rules.RegistrationNumber(nameof(profile.OrganizationIdentifier), profile.OrganizationIdentifier!, profile.OrganizationCountry?.Trim());
            rules.MaxLength(nameof(profile.OrganizationIdentifier), profile.OrganizationIdentifier, ProfileRules.MaxName, ResKeys.OrgIdentifierBadFormat,
                "Registration number");
            rules.PrintableString(nameof(profile.OrganizationIdentifier), profile.OrganizationIdentifier!, ResKeys.OrgIdentifierBadFormat,
                "Registration number");
        }
        rules.Country(nameof(profile.OrganizationCountry), profile.OrganizationCountry, required: true,
            emptyKey: ResKeys.JurisdictionCountryNameIsEmpty, what: "Jurisdiction country");
        rules.Country(nameof(profile.Country), profile.Country, required: true);
        rules.Address(nameof(profile.Address), profile.Address, required: true, complete: true);
    }
}

public class QWAC_PSD2Validator : ProfileValidator<QWAC_PSD2>
{
    private readonly QwacValidator _qwac = new();

    private protected override void Check(QWAC_PSD2 profile, ProfileRules rules)
    {
        rules.Errors.AddRange(_qwac.Validate(profile));
        rules.Psd2Identifier(nameof(profile.Psd2Identifier), profile.Psd2Identifier);
    }
}
