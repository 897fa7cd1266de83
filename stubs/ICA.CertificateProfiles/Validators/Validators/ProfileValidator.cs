// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): base of the
// profile validators. Validate never throws for bad data; it returns every failed rule.
using ICA.CertificateProfiles.Definitions.Common.Bases;

namespace ICA.CertificateProfiles.Validators.Validators;

public abstract class ProfileValidator<TProfile> where TProfile : CertificateProfile
{
    public ValidationErrorCollection Validate(TProfile profile)
    {
        var errors = new ValidationErrorCollection();
        if (profile is null)
        {
            errors.Add(new ValidationError("Profile", ResKeys.GenericErr, "No certificate profile to validate."));
            return errors;
        }
        Check(profile, new ProfileRules(errors));
        return errors;
    }

    private protected abstract void Check(TProfile profile, ProfileRules rules);
}
