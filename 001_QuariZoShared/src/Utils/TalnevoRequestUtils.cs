/*
 * Builds the request objects sent to the certification authority for a certificate request.
 * GetTalnevoRequestTemplate fills the fixed root and header. CreateRequestElement maps the
 * request's type, profile, PKCS#10 data and delivery options. GetUserElement maps applicant,
 * organization, address and certificate data into the user section. These methods only read their
 * inputs and return new objects.
 */
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.CAConnection.Requests.TalnevoRequest;
using System.Reflection;

namespace QuariZo.Shared.Utils {
    public static class TalnevoRequestUtils {
        public const string PRODUCT_NAME = "Certification Authority";
        public const string PRODUCT_VERSION = "9.4";

        public const string HEADER_TYPE_VERSION = "8";
        public const string HEADER_TYPE_VALUE = "CertificateRequest";

        public const string SEND_CERT_NO = "0";
        public const string SEND_CERT_OPEN = "1";
        public const string SEND_CERT_ZIP = "2";

        public const string DOCUMENT_TYPE_PNO = "PNO";

        public static string ClientName => $"{Assembly.GetEntryAssembly().GetName().Name} v{Assembly.GetEntryAssembly().GetName().Version}";

        public static TalnevoRequest GetTalnevoRequestTemplate() {
            return new TalnevoRequest() {
                Request = new RootRequest() {
                    ProductName = PRODUCT_NAME,
                    ProductVersion = PRODUCT_VERSION,
                    Header = new Header() {
                        Client = ClientName,
                        Type = new Services.CAConnection.Requests.TalnevoRequest.Type() {
                            Text = HEADER_TYPE_VALUE,
                            Version = HEADER_TYPE_VERSION
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Maps RequestModel enum names to the CA's text codes by replacing '_' with '-', e.g.
        /// RequestTypes.S_SSL_DV becomes "S-SSL-DV".
        /// </summary>
        public static Request CreateRequestElement(RequestModel reqInfo, bool isQualified) {
            var retVal = new Request() {
                Pkcs10 = reqInfo.RequestPkcs10,
                RevocationPassword = reqInfo.CertChallengePwd
            };

            // For SSL requests, the certificate type comes from the profile. Only SSL_DV and
            // SSL_SV set it, and any other profile leaves CertType unassigned. Profile is always
            // the SERVER name here.
            if (reqInfo.RequestType == RequestTypes.SSL) {
                if (reqInfo.ProfileType == ProfileTypes.SSL_DV) {
                    retVal.CertType = RequestTypes.S_SSL_DV.ToString().Replace("_", "-");
                }
                else if (reqInfo.ProfileType == ProfileTypes.SSL_SV) {
                    retVal.CertType = RequestTypes.S_SSL_SV.ToString().Replace("_", "-");
                }

                retVal.Profile = ProfileTypes.SERVER.ToString();
            }
            else {
                // The two PSD2 types get fixed codes containing ':', which the name-based mapping
                // below cannot produce.
                if (reqInfo.RequestType == RequestTypes.Q_WEBL_CZ_PSD2) {
                    retVal.CertType = "Q-WEBL:PSD2-CZ";
                }
                else if (reqInfo.RequestType == RequestTypes.Q_ES_CZ_PSD2) {
                    retVal.CertType = "Q-ES:PSD2-CZ";
                }
                else {
                    retVal.CertType = reqInfo.RequestType.ToString().Replace("_", "-");
                }

                retVal.Profile = reqInfo.ProfileType.ToString().Replace("_", "-");
            }

            // The first e-mail entry of the subject alternative names becomes the delivery
            // address; without one, the address is an empty string. SendCert is "2" for ZIP
            // delivery and "1" otherwise.
            var email = reqInfo.San?.GeneralNames?.FirstOrDefault(x => x.Type == ICA.NET.ICAPKI2.Enums.OpenSslGeneralNameType.Email);
            retVal.SendCert = new SendCert { Email = email?.Data ?? "", Value = reqInfo.SendCertInZip ? SEND_CERT_ZIP : SEND_CERT_OPEN };
            if (isQualified) {
                // Only qualified requests carry this flag, and a null IsIkMpsv is written as "no".
                retVal.MpsvIk = reqInfo.IsIkMpsv.GetValueOrDefault() ? "yes" : "no";
            }

            return retVal;
        }

        /// <summary>
        /// Every input except reqModel may be null, in which case each field it feeds is left null.
        /// Country comes from the organization for QWAC and PSD2 requests and from the applicant
        /// otherwise.
        /// </summary>
        public static User GetUserElement(RequestModel reqModel, PersonInfoModel? applicantInfo, OrganizationInfoModel? organizationInfo, AddressInfoModel? addressInfo, CertificateInfoModel? certInfo = null) {
            var user = new User() {
                Name = new Name() {
                    Firstname = applicantInfo?.FirstName?.Value,
                    Surname = applicantInfo?.LastName?.Value,
                    TitleBefore = applicantInfo?.TitleBefore?.Value,
                    TitleAfter = applicantInfo?.TitleAfter?.Value
                },
                Organization = new Organization() {
                    Name = organizationInfo?.OrgName?.Value
                },
                Location = new Location() {
                    Country = reqModel.IsQwac || reqModel.IsPsd2 ? organizationInfo?.OrgCountry?.Value : applicantInfo?.Country?.Value
                }
            };

            user.UserData = new UserData() {
                BirthNumber = applicantInfo?.PersonalIdNumber?.Value
            };

            // An identity document is added only when both its type and value are non-blank. The
            // type is lowercased, e.g. "PNO" becomes "pno", and its country is the applicant's.
            if (!string.IsNullOrWhiteSpace(applicantInfo?.DocumentType?.Value)) {
                if (!string.IsNullOrWhiteSpace(applicantInfo?.DocumentValue?.Value)) {
                    user.UserData.Document = new DocumentElement {
                        Country = applicantInfo?.Country?.Value,
                        Type = applicantInfo?.DocumentType?.Value?.ToLower(),
                        Value = applicantInfo?.DocumentValue?.Value
                    };
                }
            }

            // Address fields are set only when street, city and ZIP code are all present. An
            // addressInfo with a null Street is skipped.
            if (!string.IsNullOrWhiteSpace(addressInfo?.Street?.Value)) {
                if (!string.IsNullOrWhiteSpace(addressInfo?.City?.Value)) {
                    if (!string.IsNullOrWhiteSpace(addressInfo?.ZipCode?.Value)) {
                        user.Location.City = addressInfo?.City?.Value;
                        user.Location.Street = addressInfo?.Street?.Value;
                        // The street number is not required and may be null even when the rest of
                        // the address is set.
                        user.Location.StreetNo = addressInfo?.StreetNumber?.Value;
                        user.Location.ZipCode = addressInfo?.ZipCode?.Value;
                    }
                }
            }

            if (certInfo != null) {
                var isSKIK = certInfo.IsSkIkMpsv?.Value;
                // The serial number is added only when certInfo is given, its IsSkIkMpsv flag is
                // true and reqModel.IsSkQualified is true. A null flag counts as false.
                if (isSKIK.GetValueOrDefault() && reqModel.IsSkQualified) {
                    user.Name.SerialNumber = new SerialNumber {
                        Country = applicantInfo?.Country?.Value,
                        Type = certInfo.Sn1Type?.Value,
                        Value = certInfo.Sn1Value?.Value
                    };
                }
            }

            // Up to three non-blank organizational units are kept in order, and blank ones are
            // skipped without leaving gaps. Unit is not assigned when none remain.
            var orgUnit = new List<string>();
            if (!string.IsNullOrWhiteSpace(organizationInfo?.OrgUnit1?.Value)) {
                orgUnit.Add(organizationInfo.OrgUnit1.Value);
            }
            if (!string.IsNullOrWhiteSpace(organizationInfo?.OrgUnit2?.Value)) {
                orgUnit.Add(organizationInfo.OrgUnit2.Value);
            }
            if (!string.IsNullOrWhiteSpace(organizationInfo?.OrgUnit3?.Value)) {
                orgUnit.Add(organizationInfo.OrgUnit3.Value);
            }

            if (orgUnit.Count > 0) {
                user.Organization.Unit = orgUnit;
            }

            return user;
        }
    }
}
