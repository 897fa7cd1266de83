/*
 * Builds the X.509 subject name collection for a certificate request from the form models, and
 * checks it against the validator that matches the chosen certificate profile. Each internal Make
 * method gathers a Person, an Address and an Organization through the shared private builders. It
 * then picks a profile class from request flags or the request or profile type, runs that
 * profile's validator, and returns the names together with the errors. The organisation variants
 * are used when the request is an organisation profile or a DALNEVIO profile with an organisation
 * name, and MakeOrganization repeats that test, so it returns null in the other cases. Identifiers
 * are built by MakeDocInfoString as type plus country, a hyphen, then the number, all upper-cased.
 * An unsupported SSL or QWAC type returns an empty name collection with one error instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.Common.Mandat;
using ICA.CertificateProfiles.Definitions.Common.Seal;
using ICA.CertificateProfiles.Definitions.KC;
using ICA.CertificateProfiles.Definitions.KC.SSL;
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.CertificateProfiles.Validators;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using ICA.CertificateProfiles.Definitions.QC;
using ICA.CertificateProfiles.Validators.Validators;
using ICA.CertificateProfiles.Definitions.QC.PE;
using ICA.CertificateProfiles.Definitions.QC.Q_PE;
using ICA.CertificateProfiles.Definitions.Common.Bases;

namespace QuariZo.Shared.Utils
{
    internal static class ProfileValidatorHelper
    {
        /// <summary>
        /// Chooses the with-organisation profile when the request is an organisation profile or a
        /// DALNEVIO profile with an organisation name. Otherwise it builds the plain personal
        /// profile.
        /// </summary>
        internal static (X509NameCollection, ValidationErrorCollection) MakeCzQualified(RequestModel reqInfo, PersonInfoModel applicantInfo, AddressInfoModel addressInfo, OrganizationInfoModel orgInfo, CertificateInfoModel certInfo, MasterReqModel generalReqInfo)
        {
            // MakePerson picks the serial numbers from reqInfo.IsSkQualified, certInfo.IsSkIkMpsv
            // and the twins settings in generalReqInfo, so the person's serial numbers can differ
            // between profiles for the same applicant.
            Person person = MakePerson(reqInfo, applicantInfo, certInfo, generalReqInfo);
            // The address is null unless AddAddressToRequest is true, and the profile constructors
            // below receive that null as it is.
            Address address = MakeAddress(addressInfo);             
            //Q_PE_CZ_WithOrganization
            if (reqInfo.IsOrganizationProfile || IsDalnevioOrFlexismWithOrg(reqInfo, orgInfo))
            {
                // MakeOrganization re-checks the same condition as this if, so inside this branch
                // it always returns a filled Organization, not null.
                Organization organization = MakeOrganization(reqInfo, orgInfo);
                Q_PE_CZ_WithOrganization p = new Q_PE_CZ_WithOrganization(person, organization, address);
                // The validator receives true only when OrgIdType is non-blank, whether or not
                // OrgCountry and OrgIdValue were filled.
                var withOrgValidator = new Q_PE_CZ_WithOrganizationValidator(ValidateOrganizationId(orgInfo));
                var withOrgValidationResult = withOrgValidator.Validate(p);
                // The names are returned even when the validation result holds errors, so the
                // caller must check the second item before using the first.
                return (p.ToX509NameCollection(), withOrgValidationResult);
            }
            // Personal path: the subject carries no organisation data, even if some organisation
            // fields were filled in.
            Q_PE_CZ cz = new Q_PE_CZ(person, address);
            var czValidator = new Q_PE_CZValidator();
            var czValidationResult = czValidator.Validate(cz);
            return (cz.ToX509NameCollection(), czValidationResult);
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeSkQUalified(RequestModel reqInfo, PersonInfoModel applicantInfo, AddressInfoModel addressInfo, OrganizationInfoModel orgInfo, CertificateInfoModel certInfo, MasterReqModel generalReqInfo)
        {
            Person person = MakePerson(reqInfo, applicantInfo, certInfo, generalReqInfo);
            Address address = MakeAddress(addressInfo);            
            // A missing IsSkIkMpsv value counts as false, but certInfo itself is dereferenced
            // here, so it must not be null for SK requests.
            bool ikMpsv = certInfo.IsSkIkMpsv?.Value == true;
            //Q_PE_SK_WithOrganization
            if (reqInfo.IsOrganizationProfile || IsDalnevioOrFlexismWithOrg(reqInfo, orgInfo))
            {
                Organization organization = MakeOrganization(reqInfo, orgInfo);
                Q_PE_SK_WithOrganization p = new Q_PE_SK_WithOrganization(person, organization, address);
                // Both SK validators receive the ikMpsv flag, and MakePerson uses the same flag,
                // together with reqInfo.IsSkQualified, to take the serial numbers from Sn1 and
                // Sn2.
                var withOrgValidator = new Q_PE_SK_WithOrganizationValidator(ValidateOrganizationId(orgInfo), ikMpsv);
                var withOrgValidationResult = withOrgValidator.Validate(p);
                return (p.ToX509NameCollection(), withOrgValidationResult);
            }
            else
            {
                //Q_PE_SK
                Q_PE_SK sk = new Q_PE_SK(person, address);
                // Personal SK path, validated with the same ikMpsv flag as the organisation
                // variant.
                var validator = new Q_PE_SKValidator(ikMpsv);
                var validationResult = validator.Validate(sk);
                return (sk.ToX509NameCollection(), validationResult);
            }
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeCommercial(RequestModel reqInfo, PersonInfoModel applicantInfo, AddressInfoModel addressInfo, OrganizationInfoModel orgInfo, CertificateInfoModel certInfo, MasterReqModel generalReqInfo)
        {            
            // The commercial profiles share the person, address and organisation builders with the
            // qualified ones; only the profile and validator classes differ.
            Person person = MakePerson(reqInfo, applicantInfo, certInfo, generalReqInfo);
            Address address = MakeAddress(addressInfo);
            if (reqInfo.IsOrganizationProfile || IsDalnevioOrFlexismWithOrg(reqInfo, orgInfo))
            {
                Organization organization = MakeOrganization(reqInfo, orgInfo);
                PublicPersonalCertificateWithOrganization p = new PublicPersonalCertificateWithOrganization(person, organization, address);
                var withOrgValidator = new PublicPersonalCertificateWithOrganizationValidator(ValidateOrganizationId(orgInfo));
                var withOrgValidationResult = withOrgValidator.Validate(p);
                return (p.ToX509NameCollection(), withOrgValidationResult);
            }
            else
            {
                // This constructor takes the address before the person, in reverse order to the
                // organisation variant above.
                PublicPersonalCertificate p = new PublicPersonalCertificate(address, person);
                var validator = new PublicPersonalCertificateValidator();
                var validationResult = validator.Validate(p);
                return (p.ToX509NameCollection(), validationResult);
            }
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeMandate(RequestModel requestModel, PersonInfoModel applicantInfo, OrganizationInfoModel orgInfo, MandateInfoModel mandateInfo, MandateReqSettingsModel mandateReqSettings, AddressInfoModel addressInfo, MasterReqModel reqInfo)
        {
            string applicantDocumentType = string.Empty;
            string applicantDocumentNumber = string.Empty;
            // An "SP" document is rewritten as "IDC", and its number gets MandatarServiceCardType
            // plus a hyphen in front when that setting is non-blank. For example, card type "X",
            // number "123" and country "sk" give "IDCSK-X-123" after MakeDocInfoString.
            if (applicantInfo?.DocumentType?.Value == "SP")
            {
                applicantDocumentType = "IDC";

                if (!string.IsNullOrWhiteSpace(mandateReqSettings?.MandatarServiceCardType))
                    applicantDocumentNumber = mandateReqSettings?.MandatarServiceCardType + "-";

                applicantDocumentNumber += applicantInfo?.DocumentValue?.Value;
            }
            else
            {
                // Other document types pass through unchanged; MakeDocInfoString upper-cases them
                // later.
                applicantDocumentType = applicantInfo?.DocumentType?.Value;
                applicantDocumentNumber = applicantInfo?.DocumentValue?.Value;
            }

            // If the type, country or number is blank, the mandatary serial number becomes an
            // empty string, not a partial value.
            string mandatarSerialNumber = MakeDocInfoString(applicantDocumentType, applicantInfo?.Country?.Value, applicantDocumentNumber);
            // A non-blank MandateType wins; otherwise MandateTypeEdit is used, even when that one
            // is blank too.
            string mandateType = !string.IsNullOrWhiteSpace(orgInfo?.MandateType?.Value) ? orgInfo?.MandateType?.Value : orgInfo?.MandateTypeEdit?.Value;
            Address address = MakeAddress(addressInfo);

            // The mandatary has no second serial number and no title; both are passed as null
            // casts.
            MandataryPersonData mandataryPersonData = new MandataryPersonData(
                (GiveName)applicantInfo?.FirstName?.Value,
                (Surname)applicantInfo?.LastName?.Value,
                mandateType,
                (SerialNumber)mandatarSerialNumber,
                (SerialNumber)null,
                address,
                (CountryName)applicantInfo?.Country?.Value,
                (Title)null);

            // The units are OrgUnit1 to OrgUnit3 in that order, with blanks skipped, just as in
            // MakeOrganization.
            var orgUnits = GetMandateOrgUnits(reqInfo, requestModel, orgInfo);
            // The titles can be left empty on purpose for a twins SK mandate request; see
            // GetMandateTitles.
            var titles = GetMandateTitles(reqInfo, requestModel, orgInfo);
            // The employer identifier uses the same type, country, hyphen, number format and is
            // empty if any part is blank.
            string employerSn = MakeDocInfoString(orgInfo?.OrgIdType?.Value, orgInfo?.OrgCountry?.Value, orgInfo?.OrgIdValue?.Value);
            MandataryPersonEmployerData mpEmployerData = new MandataryPersonEmployerData(
                orgInfo?.OrgName?.Value,
                employerSn,
                orgUnits,
                titles);

            // A null or blank OrgNameSelect falls back to the input field.
            string mandantOrgName = (!string.IsNullOrWhiteSpace(mandateInfo?.OrgNameSelect?.Value) ? mandateInfo?.OrgNameSelect?.Value : mandateInfo?.OrgNameInput?.Value);
            // The country is fixed to "SK" for the mandator identifier, whatever country was
            // entered for the organisation.
            string mandantIdentifier = MakeDocInfoString(mandateInfo?.OrgIdType?.Value, "SK", mandateInfo?.OrgId?.Value);
            MandatorData md = new MandatorData(mandantOrgName, mandantIdentifier);

            // A null settings object or a null MandantInfoMustNotBeInSubject value both count as
            // false.
            Q_MA_SK q_ma = new Q_MA_SK(mandataryPersonData, mpEmployerData, md, mandateReqSettings?.MandantInfoMustNotBeInSubject.GetValueOrDefault() ?? false);
            var validator = new Q_MA_SKValidator();
            var validationResult = validator.Validate(q_ma);
            return (q_ma.ToX509NameCollection(), validationResult);

        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeQualifiedServer(RequestModel reqInfo, PersonInfoModel applicantInfo, OrganizationInfoModel orgInfo, AddressInfoModel addressInfo)
        {
            // Server profiles take the common name and country from the applicant model, not from
            // the organisation.
            CommonName cn = new CommonName(applicantInfo?.CommonName?.Value);
            CountryName c = new CountryName(applicantInfo?.Country?.Value);
            // This is null unless the request is an organisation profile or a DALNEVIO profile
            // with an organisation name, and Q_ES receives that null as it is.
            Organization org = MakeOrganization(reqInfo, orgInfo);
            Address address = MakeAddress(addressInfo);
            Q_ES es = new Q_ES(cn, org, c, address);
            var validator = new Q_ESValidator();
            var validationResult = validator.Validate(es);
            return (es.ToX509NameCollection(), validationResult);
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeCommercialServer(RequestModel reqInfo, PersonInfoModel applicantInfo, OrganizationInfoModel orgInfo, AddressInfoModel addressInfo)
        {
            CommonName cn = new CommonName(applicantInfo?.CommonName?.Value);
            CountryName c = new CountryName(applicantInfo?.Country?.Value);
            // Same construction as MakeQualifiedServer; only the profile and validator classes
            // differ.
            Organization org = MakeOrganization(reqInfo, orgInfo);
            Address address = MakeAddress(addressInfo);
            PublicNonPersonalCertificateWithOrganization kc = new PublicNonPersonalCertificateWithOrganization(cn, org, c, address);
            var validator = new PublicNonPersonalCertificateWithOrganizationValidator();
            var validationResult = validator.Validate(kc);
            return (kc.ToX509NameCollection(), validationResult);
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeSsl(RequestModel reqInfo, PersonInfoModel applicantInfo, OrganizationInfoModel orgInfo, AddressInfoModel addressInfo)
        {
            CommonName commonName = new CommonName(applicantInfo?.CommonName?.Value);
            CountryName applicantCountry = new CountryName(applicantInfo?.Country?.Value);
            // This may be null for a non-organisation request, which is why the SSL_SV branch
            // reads the name through ?. .
            Organization organization = MakeOrganization(reqInfo, orgInfo);
            Address address = MakeAddress(addressInfo);

            // Only the organisation name from the built Organization goes into this profile; its
            // identifier, units and titles are not passed.
            if (reqInfo.ProfileType == ProfileTypes.SSL_SV)
            {
                SSL_OV ssl_ov = new SSL_OV(commonName, applicantCountry, organization?.OrganizationName, address);
                var validator = new SSL_OVValidator();
                var validationResult = validator.Validate(ssl_ov);
                return (ssl_ov.ToX509NameCollection(), validationResult);
            }
            else if (reqInfo.ProfileType == ProfileTypes.SSL_DV)
            {
                // This profile carries only the common name and the country.
                SSL_DV ssl_dv = new SSL_DV(commonName, applicantCountry);
                var validator = new SSL_DVValidator();
                var validationResult = validator.Validate(ssl_dv);
                return (ssl_dv.ToX509NameCollection(), validationResult);
            }
            else //Unknown ssl profile, generate validation result manually
            {
                // An unknown profile gives an empty name collection and a single "General" error,
                // so the caller sees a failed validation instead of an exception.
                X509NameCollection names = new X509NameCollection();
                ValidationErrorCollection validationResult = new ValidationErrorCollection();
                validationResult.Add(new ValidationError("General", "ProfileVal_SslBadProfile", $"Unsupported ssl certificate profile {reqInfo.ProfileType}"));
                return (names, validationResult);
            }
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeQwac(RequestModel reqInfo, PersonInfoModel applicantInfo, OrganizationInfoModel orgInfo, AddressInfoModel addressInfo, Psd2InfoModel psd2Info)
        {
            // The address is built once and shared by the three QWAC branches.
            Address address = MakeAddress(addressInfo);
            // The branch is chosen by reqInfo.RequestType, not by ProfileType as in MakeSsl.
            if (reqInfo.RequestType == RequestTypes.Q_WEBL_CZ)
            {
                // The organisation values are read straight from orgInfo here, not through
                // MakeOrganization, so IsOrganizationProfile does not affect them.
                QWAC qwac = new QWAC(applicantInfo?.CommonName?.Value, orgInfo?.OrgName?.Value, applicantInfo?.BussinessCategory?.Value, orgInfo?.OrgIdValue?.Value,
                    orgInfo?.OrgCountry?.Value, address, applicantInfo?.Country?.Value);
                var validator = new QwacValidator();
                var validationResult = validator.Validate(qwac);
                return (qwac.ToX509NameCollection(), validationResult);
            }
            else if (reqInfo.RequestType == RequestTypes.Q_WEBL_CZ_PSD2)
            {
                // Null parts become empty text in the interpolation, so RegisterCountry "CZ",
                // RegistratorName "REG" and LicenceNumber "7" give "PSDCZ-REG-7", and all three
                // missing give "PSD--".
                string value = $"PSD{psd2Info?.RegisterCountry?.Value}-{psd2Info?.RegistratorName?.Value}-{psd2Info?.LicenceNumber?.Value}";
                QWAC_PSD2 qwac = new QWAC_PSD2(applicantInfo?.CommonName?.Value, orgInfo?.OrgName?.Value, value, applicantInfo?.BussinessCategory?.Value, orgInfo?.OrgIdValue?.Value,
                    orgInfo?.OrgCountry?.Value, address, applicantInfo?.Country?.Value);
                var validator = new QWAC_PSD2Validator();
                var validationResult = validator.Validate(qwac);
                return (qwac.ToX509NameCollection(), validationResult);
            }
            else if (reqInfo.RequestType == RequestTypes.Q_ES_CZ_PSD2)
            {
                string value = $"PSD{psd2Info?.RegisterCountry?.Value}-{psd2Info?.RegistratorName?.Value}-{psd2Info?.LicenceNumber?.Value}";
                // In this profile the PSD text fills the organisation identifier slot of
                // Organization in place of the registry id.
                Organization org = new Organization(orgInfo?.OrgName?.Value, value);
                Q_ES_PSD2 qwac = new Q_ES_PSD2(applicantInfo?.CommonName?.Value, org, applicantInfo?.Country?.Value, address);
                var validator = new Q_ES_PSD2Validator();
                var validationResult = validator.Validate(qwac);
                return (qwac.ToX509NameCollection(), validationResult);
            }
            else //Unknown QWAC profile, generate validation result manually
            {
                // Same fallback as in MakeSsl: empty names and one "General" error.
                X509NameCollection names = new X509NameCollection();
                ValidationErrorCollection validationResult = new ValidationErrorCollection();
                validationResult.Add(new ValidationError("General", "ProfileVal_SslBadProfile", $"Unsupported QWAC certificate profile {reqInfo.ProfileType}"));
                return (names, validationResult);
            }
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeCzQualifiedPseudonym(PersonInfoModel applicantInfo, AddressInfoModel addressInfo)
        {
            // The pseudonym comes from the CommonName field; no first or last name is put in these
            // subjects.
            Pseudonym pseudonym = new Pseudonym(applicantInfo?.CommonName?.Value);
            CountryName c = new CountryName(applicantInfo?.Country?.Value);
            // The serial number is empty unless the document type, country and number are all
            // non-blank.
            string serialNumber = MakeDocInfoString(applicantInfo?.DocumentType?.Value, applicantInfo?.Country?.Value, applicantInfo?.DocumentValue?.Value);
            Address address = MakeAddress(addressInfo);
            Q_PE_CZ_Pseudonym pnym = new Q_PE_CZ_Pseudonym(pseudonym, c, serialNumber, address);
            var validator = new Q_PE_CZ_PseudonymValidator();
            var validationResult = validator.Validate(pnym);
            return (pnym.ToX509NameCollection(), validationResult);
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeSkQualifiedPseudonym(PersonInfoModel applicantInfo, AddressInfoModel addressInfo)
        {
            Pseudonym pseudonym = new Pseudonym(applicantInfo?.CommonName?.Value);
            CountryName c = new CountryName(applicantInfo?.Country?.Value);
            // Same serial number rule as the CZ pseudonym: type, country, hyphen, number, or
            // empty.
            string serialNumber = MakeDocInfoString(applicantInfo?.DocumentType?.Value, applicantInfo?.Country?.Value, applicantInfo?.DocumentValue?.Value);
            Address address = MakeAddress(addressInfo);
            Q_PE_SK_Pseudonym pnym = new Q_PE_SK_Pseudonym(pseudonym, c, serialNumber, address);
            var validator = new Q_PE_SK_PseudonymValidator();
            var validationResult = validator.Validate(pnym);
            return (pnym.ToX509NameCollection(), validationResult);
        }

        internal static (X509NameCollection, ValidationErrorCollection) MakeCommercialPseudonym(PersonInfoModel applicantInfo, AddressInfoModel addressInfo)
        {
            Pseudonym pseudonym = new Pseudonym(applicantInfo?.CommonName?.Value);
            CountryName c = new CountryName(applicantInfo?.Country?.Value);
            // The commercial pseudonym is built exactly like the qualified ones; only the profile
            // and validator classes differ.
            string serialNumber = MakeDocInfoString(applicantInfo?.DocumentType?.Value, applicantInfo?.Country?.Value, applicantInfo?.DocumentValue?.Value);
            Address address = MakeAddress(addressInfo);
            PublicPseudonymCertificate pnym = new PublicPseudonymCertificate(pseudonym, c, serialNumber, address);
            var validator = new PublicPseudonymCertificateValidator();
            var validationResult = validator.Validate(pnym);
            return (pnym.ToX509NameCollection(), validationResult);
        }

        /// <summary>
        /// Fills the person's two serial number slots in three cases. Without SK qualification or
        /// the IkMpsv flag, the first slot comes from the applicant's document and the second stays
        /// null. A Q_MA_SK master with an S_PE slave in a twins request leaves both null. With SK
        /// qualification and IkMpsv, the slots come from Sn1 and Sn2, and the applicant document
        /// fills the second slot as a fallback.
        /// </summary>
        private static Person MakePerson(RequestModel reqInfo, PersonInfoModel applicantInfo, CertificateInfoModel certInfo, MasterReqModel generalReqInfo)
        {
            string serialNumber = null;
            string serialNumber2 = null;            
            // Short-circuit matters: certInfo.IsSkIkMpsv is read only when reqInfo.IsSkQualified
            // is true, and a null flag counts as not set.
            if (!reqInfo.IsSkQualified || certInfo.IsSkIkMpsv?.Value != true)
            {
                // All three twins conditions must hold for the serial number to be left null;
                // applicantInfo is dereferenced without ?. in the next line, so it must not be
                // null here.
                if (!generalReqInfo.IsTwinsRequst || generalReqInfo.MasterReqType != RequestTypes.Q_MA_SK || generalReqInfo.SlaveReqType.GetValueOrDefault() != RequestTypes.S_PE)
                    serialNumber = MakeDocInfoString(applicantInfo.DocumentType?.Value, applicantInfo.Country?.Value, applicantInfo.DocumentValue?.Value);
            }
            else
            {
                // For example, Sn1Type "xx", country "sk" and Sn1Value "ab12" give "XXSK-AB12".
                serialNumber = MakeDocInfoString(certInfo.Sn1Type?.Value, applicantInfo.Country?.Value, certInfo.Sn1Value?.Value);
                serialNumber2 = MakeDocInfoString(certInfo.Sn2Type?.Value, applicantInfo.Country?.Value, certInfo.Sn2Value?.Value);
                // If any Sn2 part is blank, MakeDocInfoString returns an empty string, and that
                // triggers the fallback to the applicant's own document.
                if (string.IsNullOrWhiteSpace(serialNumber2))
                    serialNumber2 = MakeDocInfoString(applicantInfo.DocumentType?.Value, applicantInfo.Country?.Value, applicantInfo.DocumentValue?.Value);
            }
            return new Person(
                applicantInfo?.TitleBefore?.Value,
                applicantInfo?.TitleAfter?.Value,
                (GiveName)applicantInfo?.FirstName?.Value,
                (Surname)applicantInfo?.LastName?.Value,
                (CountryName)applicantInfo?.Country?.Value,
                (SerialNumber)serialNumber,
                (SerialNumber)serialNumber2,
                applicantInfo?.Initials?.Value,
                applicantInfo?.GenerationSpecs?.Value);
        }

        /// <summary>
        /// Returns null unless AddAddressToRequest is true; a null model or a null flag also gives
        /// null.
        /// </summary>
        private static Address MakeAddress(AddressInfoModel addressInfo)
        {
            //Create address only if it is required
            if (addressInfo?.AddAddressToRequest?.Value == true)
            {
                // Street and number are joined by one space only when both are non-blank, so
                // "Main" and "5" give "Main 5". A blank street keeps its blank value, and the
                // number is then left out.
                string streetNumber = addressInfo?.Street?.Value;
                if (!string.IsNullOrWhiteSpace(streetNumber))
                {
                    if (!string.IsNullOrWhiteSpace(addressInfo?.StreetNumber?.Value))
                    {
                        streetNumber = streetNumber + " " + addressInfo.StreetNumber.Value;
                    }
                }
                return new Address(streetNumber, addressInfo?.City?.Value, addressInfo?.ZipCode?.Value, addressInfo?.Province?.Value);
            }
            return null;
        }

        private static Organization MakeOrganization(RequestModel reqInfo, OrganizationInfoModel orgInfo)
        {
            // Same condition as in the callers; outside it the method returns null, and callers
            // such as MakeSsl and MakeQualifiedServer pass that on.
            if (reqInfo.IsOrganizationProfile || IsDalnevioOrFlexismWithOrg(reqInfo, orgInfo))
            {
                // The identifier stays an empty string unless type, country and value are all
                // non-blank. For example "abc", "CZ" and "123" give "abcCZ-123", with no
                // upper-casing, unlike MakeDocInfoString.
                string value = "";
                if (!string.IsNullOrWhiteSpace(orgInfo?.OrgIdType?.Value))
                {
                    if (!string.IsNullOrWhiteSpace(orgInfo?.OrgCountry?.Value))
                    {
                        if (!string.IsNullOrWhiteSpace(orgInfo?.OrgIdValue?.Value))
                        {
                            value = orgInfo.OrgIdType.Value + orgInfo.OrgCountry.Value + "-" + orgInfo.OrgIdValue.Value;
                        }
                    }
                }

                // At most three units and three titles, kept in field order, with blank entries
                // skipped.
                List<OrganizationUnitName> orgUnits = new List<OrganizationUnitName>();
                TryAddOrgUnit(orgUnits, orgInfo?.OrgUnit1?.Value);
                TryAddOrgUnit(orgUnits, orgInfo?.OrgUnit2?.Value);
                TryAddOrgUnit(orgUnits, orgInfo?.OrgUnit3?.Value);
                
                List<Title> titles = new List<Title>();
                TryAddWorkTitle(titles, orgInfo?.OrgWorkTitle1?.Value);
                TryAddWorkTitle(titles, orgInfo?.OrgWorkTitle2?.Value);
                TryAddWorkTitle(titles, orgInfo?.OrgWorkTitle3?.Value);
                
                // The string values are cast to the name types; the lists may be empty but are
                // never null.
                return new Organization(
                    (OrganizationName)orgInfo?.OrgName?.Value,
                    (OrganizationIdentifier)value,
                    orgUnits,
                    titles);
            }
            return null;
        }

        /// <summary>
        /// Checks only that an identifier type was chosen; country and value are not looked at.
        /// </summary>
        private static bool ValidateOrganizationId(OrganizationInfoModel orgInfo)
        {
            return !string.IsNullOrWhiteSpace(orgInfo?.OrgIdType?.Value);
        }

        private static string MakeDocInfoString(string docType, string countryCode, string docNumber)
        {
            // Any blank part gives an empty string, not a partial identifier. Otherwise the parts
            // are joined as type, country, hyphen, number, all upper-cased, so ("id", "cz", "a1")
            // gives "IDCZ-A1".
            if (string.IsNullOrWhiteSpace(docType) || string.IsNullOrWhiteSpace(countryCode) || string.IsNullOrWhiteSpace(docNumber))
                return string.Empty;

            //docType  -  CountryCode  -  docNumber
            return docType.ToUpper() + countryCode.ToUpper() + "-" + docNumber.ToUpper();
        }

        /// <summary>
        /// Blank values are dropped so that empty units never reach the subject; the string is
        /// stored through its conversion to OrganizationUnitName.
        /// </summary>
        private static void TryAddOrgUnit(List<OrganizationUnitName> orgUnits, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            orgUnits.Add(value);
        }

        /// <summary>
        /// Same rule as TryAddOrgUnit, for work titles converted to Title.
        /// </summary>
        private static void TryAddWorkTitle(List<Title> workTitles, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            workTitles.Add(value);
        }

        /// <summary>
        /// DALNEVIO profiles switch to the with-organisation variants only when an organisation
        /// name was entered; any other profile never does here.
        /// </summary>
        private static bool IsDalnevioOrFlexismWithOrg(RequestModel reqModel, OrganizationInfoModel orgInfo)
        {
            // A null orgInfo or a blank name keeps a DALNEVIO request on the personal profile.
            if ((reqModel.ProfileType == ProfileTypes.DALNEVIO_ELB || reqModel.ProfileType == ProfileTypes.DALNEVIO_FLEXIMS))
            {
                return !string.IsNullOrWhiteSpace(orgInfo?.OrgName?.Value);
            }

            return false;
        }

        /// <summary>
        /// Gives the same units as MakeOrganization: OrgUnit1 to OrgUnit3 in order, blanks skipped,
        /// and an empty list when orgInfo is null.
        /// </summary>
        private static List<OrganizationUnitName> GetMandateOrgUnits(MasterReqModel reqInfo, RequestModel requestModel, OrganizationInfoModel orgInfo)
        {
            List<OrganizationUnitName> orgUnits = new List<OrganizationUnitName>();

            if (!string.IsNullOrWhiteSpace(orgInfo?.OrgUnit1?.Value))
                orgUnits.Add(orgInfo.OrgUnit1.Value);

            if (!string.IsNullOrWhiteSpace(orgInfo?.OrgUnit2?.Value))
                orgUnits.Add(orgInfo.OrgUnit2.Value);

            if (!string.IsNullOrWhiteSpace(orgInfo?.OrgUnit3?.Value))
                orgUnits.Add(orgInfo.OrgUnit3.Value);

            return orgUnits;
        }

        private static List<Title> GetMandateTitles(MasterReqModel reqInfo, RequestModel requestModel, OrganizationInfoModel orgInfo)
        {
            var titles = new List<Title> { };

            //For twins request employee title must be empty if master profile is Q_MA_SK and slave profile is S_PE
            if (reqInfo.IsTwinsRequst && requestModel.IsSkMandate)
            {
                // Both IsTwinsRequst and requestModel.IsSkMandate must be true before the slave
                // type is checked; the early return then drops any work titles that were entered.
                if(reqInfo.SlaveReqType.GetValueOrDefault() == RequestTypes.S_PE)
                {
                    return titles;
                }                                   
            }

            // Otherwise the titles are OrgWorkTitle1 to OrgWorkTitle3 in order, with blanks
            // skipped.
            if (!string.IsNullOrWhiteSpace(orgInfo?.OrgWorkTitle1?.Value))
                titles.Add(orgInfo.OrgWorkTitle1.Value);

            if (!string.IsNullOrWhiteSpace(orgInfo?.OrgWorkTitle2?.Value))
                titles.Add(orgInfo.OrgWorkTitle2.Value);

            if (!string.IsNullOrWhiteSpace(orgInfo?.OrgWorkTitle3?.Value))
                titles.Add(orgInfo.OrgWorkTitle3.Value);

            return titles;
        }
    }
}
