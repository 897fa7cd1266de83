// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): the resource
// keys the validators report; each exists in QuariZo.ResxProvider.Strings.Resources.
namespace ICA.CertificateProfiles.Validators.Validators;

internal static class ResKeys
{
    public const string GenericErr = "ProfileVal_GenericErr";
    public const string CommonNameGeneralEmpty = "ProfileVal_CommonNameGeneralEmpty";
    public const string CommonNamePseudonymEmpty = "ProfileVal_CommonNamePseudonymEmpty";
    public const string CommonNamePseudonymBadFormat = "ProfileVal_CommonNamePseudonymBadFormat";
    public const string PersonNameEmpty = "ProfileVal_PersonNameEmpty";
    public const string PersonLastNameEmpty = "ProfileVal_PersonLastNameEmpty";
    public const string PersonCommonNameLength = "ProfileVal_PersonCommonNameLength";
    public const string CountryNameEmpty = "ProfileVal_CountryNameEmpty";
    public const string CountryInvalidLength = "ProfileVal_CountryInvalidLength";
    public const string JurisdictionCountryNameIsEmpty = "ProfileVal_JurisdictionCountryNameIsEmpty";
    public const string PrimaryIdCardIsEmpty = "ProfileVal_PrimaryIdCardIsEmpty";
    public const string PrimaryIdCardBadPrefix = "ProfileVal_PrimaryIdCardBadPrefix";
    public const string PrimaryIdCardBadPrefixSk = "ProfileVal_PrimaryIdaCardBadPrefixSk";
    public const string OrgNameIsEmpty = "ProfileVal_OrgNameIsEmpty";
    public const string OrgIdentifierIsEmpty = "ProfileVal_OrgIdentifierIsEmpty";
    public const string OrgIdentifierBadFormat = "ProfileVal_OrgIdentifierBadFormat";
    public const string OrgUnitNameLength = "ProfileVal_OrgUnitNameLength";
    public const string JobTitleLength = "ProfileVal_JobTitleLength";
    public const string Psd2OrganizationIdentifierBadFormat = "ProfileVal_Psd2OrganizationIdentifierBadFormat";
    public const string Psd2OrganizationJobTitlesNotNull = "ProfileVal_Psd2OrganizationJobTitlesNotNull";
    public const string BusinessCategoryIsEmpty = "ProfileVal_BusingessCategoryIsEmpty";
    public const string BusinessCategoryBadData = "ProfileVal_BusingessCategoryBadData";
    public const string LocalityNameIsEmpty = "ProfileVal_LocalityNameIsEmpty";
    public const string StreetAddressIsEmpty = "ProfileVal_StreetAddresIsEmpty";
    public const string PostalCodeIsEmpty = "ProfileVal_PostalCodeIsEmpty";
    public const string SslCommonNameBadLength = "ProfileVal_SslCommonNameBadLength";
    public const string SslCommonNameWildcard = "ProfileVal_SslCommonNameWildcard";
    public const string MandatarIdCardBadType = "ProfileVal_MandatarIdCardBadType";
    public const string MandatarSecondIdEmpty = "ProfileVal_MandatarSecondIdEmpty";
    public const string MandatarSecondIdLength = "ProfileVal_MandatarSecondIdLength";
    public const string MandatarOrgNameEmpty = "ProfileVal_MandatarOrgNameEmpty";
    public const string MandatarOrgIdEmpty = "ProfileVal_MandatarOrgIdEmpty";
    public const string MandantOrgNameEmpty = "ProfileVal_MandantOrgNameEmpty";
    public const string MandantOrgIdEmpty = "ProfileVal_MandantOrgIdEmpty";
}
