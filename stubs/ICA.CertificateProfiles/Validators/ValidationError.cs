// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): one failed
// profile rule: the profile property, the resource key of the localized text and an English message.
namespace ICA.CertificateProfiles.Validators;

public class ValidationError(string propertyName, string errMsgResKey, string errorMessage)
{
    public string PropertyName { get; } = propertyName;

    /// <summary>Key in QuariZo.ResxProvider's Resources (the "ProfileVal_*" strings).</summary>
    public string ErrMsgResKey { get; } = errMsgResKey;

    public string ErrorMessage { get; } = errorMessage;

    public override string ToString() => $"{PropertyName}: {ErrorMessage} ({ErrMsgResKey})";
}

/// <summary>All failures of one validation; empty when the profile is valid.</summary>
public class ValidationErrorCollection : List<ValidationError>
{
}
