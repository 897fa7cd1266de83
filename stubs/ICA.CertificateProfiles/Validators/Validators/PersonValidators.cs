// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): validators of
// the natural-person profiles. Qualified profiles need the identity document (serial number);
// commercial ones check it only when given. With-organisation variants need the organisation
// name, and the identifier when an identifier type was chosen (validateOrganizationIdType).
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.Common.Bases;
using ICA.CertificateProfiles.Definitions.KC;
using ICA.CertificateProfiles.Definitions.QC.Q_PE;

namespace ICA.CertificateProfiles.Validators.Validators;

public abstract class PersonProfileValidator<TProfile>(bool serialNumberRequired, bool withOrganization, bool validateOrganizationIdType)
    : ProfileValidator<TProfile> where TProfile : PersonProfile
{
    private protected override void Check(TProfile profile, ProfileRules rules)
    {
        var person = profile.Person;
        rules.PersonNames(nameof(profile.Person), person?.FirstName?.Data, person?.LastName?.Data, person?.FullName ?? "", person?.Country?.Data);
        CheckSerialNumbers(person, rules);
        if (withOrganization)
        {
            rules.Organization(nameof(profile.Organization), profile.Organization, validateOrganizationIdType);
        }
        rules.Address(nameof(profile.Address), profile.Address, required: false, complete: false);
    }

    private protected virtual void CheckSerialNumbers(Person? person, ProfileRules rules)
    {
        rules.PersonIdentifier("Person.SerialNumber", person?.SerialNumber?.Data, serialNumberRequired);
        rules.PersonIdentifier("Person.SerialNumber2", person?.SerialNumber2?.Data, required: false);
    }
}

/// <summary>
/// Slovak qualified person. With the IK MPSV option the person carries two identifiers: the first
/// must be the birth number (PNOSK-) for a Slovak citizen, the second is required.
/// </summary>
public abstract class SkPersonProfileValidator<TProfile>(bool withOrganization, bool validateOrganizationIdType, bool ikMpsv)
    : PersonProfileValidator<TProfile>(true, withOrganization, validateOrganizationIdType) where TProfile : PersonProfile
{
    private protected override void CheckSerialNumbers(Person? person, ProfileRules rules)
    {
        if (!ikMpsv)
        {
            base.CheckSerialNumbers(person, rules);
            return;
        }
        var sn1 = person?.SerialNumber?.Data;
        rules.PersonIdentifier("Person.SerialNumber", sn1, required: true);
        if (person?.Country?.Data?.Trim() == "SK" && !string.IsNullOrWhiteSpace(sn1)
            && !sn1.Trim().StartsWith("PNOSK-", StringComparison.Ordinal))
        {
            rules.Fail("Person.SerialNumber", ResKeys.PrimaryIdCardBadPrefixSk,
                $"The first identifier of a Slovak citizen must be the birth number (PNOSK-...), not '{sn1.Trim()}'.");
        }
        rules.PersonIdentifier("Person.SerialNumber2", person?.SerialNumber2?.Data, required: true,
            emptyKey: ResKeys.MandatarSecondIdEmpty, lengthKey: ResKeys.MandatarSecondIdLength, what: "Second identifier (IK MPSV)");
    }
}

public class Q_PE_CZValidator() : PersonProfileValidator<Q_PE_CZ>(true, false, false);

public class Q_PE_CZ_WithOrganizationValidator(bool validateOrganizationIdType)
    : PersonProfileValidator<Q_PE_CZ_WithOrganization>(true, true, validateOrganizationIdType);

public class Q_PE_SKValidator(bool ikMpsv) : SkPersonProfileValidator<Q_PE_SK>(false, false, ikMpsv);

public class Q_PE_SK_WithOrganizationValidator(bool validateOrganizationIdType, bool ikMpsv)
    : SkPersonProfileValidator<Q_PE_SK_WithOrganization>(true, validateOrganizationIdType, ikMpsv);

public class PublicPersonalCertificateValidator() : PersonProfileValidator<PublicPersonalCertificate>(false, false, false);

public class PublicPersonalCertificateWithOrganizationValidator(bool validateOrganizationIdType)
    : PersonProfileValidator<PublicPersonalCertificateWithOrganization>(false, true, validateOrganizationIdType);
