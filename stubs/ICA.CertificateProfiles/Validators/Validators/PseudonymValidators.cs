// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): validators of
// the pseudonym profiles: pseudonym (also the CN), country, optional identity document, address.
using ICA.CertificateProfiles.Definitions.Common.Bases;
using ICA.CertificateProfiles.Definitions.KC;
using ICA.CertificateProfiles.Definitions.QC.PE;

namespace ICA.CertificateProfiles.Validators.Validators;

public abstract class PseudonymProfileValidator<TProfile> : ProfileValidator<TProfile> where TProfile : PseudonymProfile
{
    private protected override void Check(TProfile profile, ProfileRules rules)
    {
        rules.Pseudonym(nameof(profile.Pseudonym), profile.Pseudonym?.Data);
        rules.Country(nameof(profile.Country), profile.Country?.Data, required: true);
        rules.PersonIdentifier(nameof(profile.SerialNumber), profile.SerialNumber, required: false);
        rules.Address(nameof(profile.Address), profile.Address, required: false, complete: false);
    }
}

public class Q_PE_CZ_PseudonymValidator : PseudonymProfileValidator<Q_PE_CZ_Pseudonym>;

public class Q_PE_SK_PseudonymValidator : PseudonymProfileValidator<Q_PE_SK_Pseudonym>;

public class PublicPseudonymCertificateValidator : PseudonymProfileValidator<PublicPseudonymCertificate>;
