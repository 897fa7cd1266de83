/*
 * Turns "key=value" argument strings into settings on an NCConfigModel, creating each nested
 * settings object the first time it is needed. ParseArgumentsToNcConfig walks the arguments in
 * order, may re-decode text values, and hands each known key to a helper: TryParseReqType for
 * request types, InitKeyInfoSettings for password, UPN, mode and EKU flags, and InitUserDataValue
 * for person, address, organization and certificate fields. Other keys are written straight into
 * startup or mandate settings. Every argument lands on one shared config, so a later write to the
 * same target replaces an earlier one, while list-valued keys add to their list.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuariZo.Shared.Utils
{
    public static class ArgumentToConfigParser
    {
        //=====================
        // Enums
        //---------------------
        private enum UserDataGroups
        {
            OrgInfo = 0,
            ApplicantInfo = 1,
            AddressInfo = 2,
            CertInfo = 3
        }

        /// <summary>
        /// Names the single field that InitUserDataValue writes into the container chosen by the
        /// group.
        /// </summary>
        private enum UserDataFields
        {
            PersonalIdNumber = 0,
            TitleBefore = 1,
            TitleAfter = 2,
            FirstName = 3,
            LastName = 4,
            Email = 5,
            DocType = 6,
            DocValue = 7,
            OtherSerialNumber = 8,
            AddAddressToReq = 9,
            Street = 10,
            StreetNumber = 11,
            City = 12,
            ZipCode = 13,
            Country = 14,
            WorkTitle1 = 15,
            WorkTitle2 = 16,
            WorkTitle3 = 17,
            OrgName = 18,
            OrgUnit = 19,
            OrgId = 20,
            OrgIdType = 21,
            OrgIdValue = 22,
            Ikmpsv = 23
        }
        //=========================
        // Public methods
        //-------------------------

        /// <summary>
        /// Reads the request type of the "certtype=" arguments (the last one wins): the master type
        /// when master is true, otherwise the slave type. reqType is set only when true is returned.
        /// </summary>
        public static bool TryGetRequestTypeFromArgs(string[] args, ref RequestTypes reqType, bool master)
        {
            // The throwaway config means only the args decide the result; no settings from the
            // caller are read.
            var config = new NCConfigModel();
            // Only the text between the first and the second '=' counts as the value. Each match
            // goes through TryParseReqType in order, so a later certtype replaces the master type.
            // The slave type is written only by "QD" and no later value clears it.
            foreach (var pair in (args ?? Array.Empty<string>()).Select(x => x.Split('=')).Where(x => x.Length >= 2 && x[0] == "certtype"))
                TryParseReqType(config, pair[1]);

            // Example: "certtype=QD" gives Q_TW_CZ as master and S_TW as slave. "certtype=SC"
            // gives S_PE as master and leaves the slave unset, so a slave query returns false and
            // leaves reqType unchanged.
            var type = master ? config.StartupSettings?.TargetReqType : config.StartupSettings?.TargetSlaveReqType;
            if (type == null) return false;
            reqType = type.Value;
            return true;
        }

        /// <summary>
        /// Applies each argument in order to config and changes it in place. Nothing is returned,
        /// and failures are only logged.
        /// </summary>
        public static void ParseArgumentsToNcConfig(ILogger log, string[] args, NCConfigModel config)
        {
            try
            {
                // Empty input or a null target returns at once. Nothing is changed and nothing is
                // logged.
                if (args == null || args.Length == 0) return;

                if (config == null) return;



                // Conversion is on when any argument is exactly "charcoding=utf-8", matched
                // case-sensitively, wherever it appears. It therefore also covers arguments before
                // it. That argument has no case below and falls through to default.
                var doConvert = args.Any(x => x == "charcoding=utf-8");
                log.LogInformation("convert encoding = {}", doConvert);
                foreach (var argument in args)
                {
                    var pair = argument.Split('=');
                    // Arguments without '=' or with a blank value are skipped, so an empty value
                    // never clears an earlier setting. Example: with "passwd=a=b", only "a" is
                    // taken.
                    if (pair == null || pair.Length < 2 || string.IsNullOrWhiteSpace(pair[1])) continue;

                    // The password is kept out of the logs: the conversion helper gets a null
                    // logger, and the log line below shows only the key name.
                    var isSecret = pair[0] == "passwd";

                    string value;
                    // File name, provider, reader and certificate type values are always taken as
                    // given. Every other value goes through Utf8ToDefault when conversion is on.
                    if( doConvert &&
                        pair[0] != "reqfile" &&
                        pair[0] != "csp" &&
                        pair[0] != "reader" &&
                        pair[0] != "certtype")
                    {
                        value = Utf8ToDefault(isSecret ? null : log, pair[1]);
                    }
                    else
                    {
                        value = pair[1];
                    }

                    log.LogInformation("Coppying argument to config - {}", isSecret ? pair[0] : argument);
                    // Keys are matched case-sensitively. Unknown keys are ignored.
                    switch (pair[0])
                    {
                        case "reqfile":
                            InitStartupSettingsIfNull(config);


                            // Overwrites any earlier reqfile value.
                            config.StartupSettings.RegSaveFileName = value;

                            break;

                        case "csp":
                            InitStartupSettingsIfNull(config);

                            // This one provider name is stored as a different provider name. Any
                            // other value is stored as given.
                            if (value == "Microsoft Base Smart Card Crypto Provider")
                            {
                                config.StartupSettings.ProviderName = "Microsoft Smart Card Key Storage Provider";
                            }
                            else
                            {
                                config.StartupSettings.ProviderName = value;
                            }
                            break;

                        case "reader":
                            InitStartupSettingsIfNull(config);


                            string readerName = value;
                            // Order matters: removing the whole "\\.\" prefix first stops its dot
                            // from surviving the next step. Example: "\\.\Reader 0 " becomes
                            // "Reader 0", while removing backslashes alone would leave ".Reader
                            // 0".
                            readerName = readerName.Replace(@"\\.\", "");
                            readerName = readerName.Replace(@"\", "");
                            readerName = readerName.Trim();

                            config.StartupSettings.CardReader = readerName;
                            break;

                        case "certtype":
                            TryParseReqType(config, value);
                            break;

                        // These keys share InitKeyInfoSettings, which sets the password, the UPN,
                        // the mode or a single EKU entry, chosen by the key.
                        case "passwd":
                        case "expert":
                        case "z_upn":
                        case "EKU_MsSmartCardLogon":
                        case "EKU_TLSWebCliAut":
                        case "EKU_EmalProtection":
                        case "EKU_MsDocumentSigning":
                            InitKeyInfoSettings(config, pair[0], value);
                            break;

                        case "readerIntegratedPinCache":
                            InitStartupSettingsIfNull(config);
                            // bool.TryParse accepts only "true" or "false", in any letter case.
                            // "1" or any other text fails and stores false.
                            bool.TryParse(value, out var isRIPC);
                            config.StartupSettings.EnableReaderIntegratedPinCache = isRIPC;

                            break;

                        case "z_rdc":
                            // z_rdc and mandatary_sn_value both write PersonalIdNumber, so
                            // whichever comes later wins.
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.PersonalIdNumber, value);
                            break;

                        case "z_cn_title0":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.TitleBefore, value);
                            break;

                        case "z_cn":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.FirstName, value);
                            break;

                        case "z_su":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.LastName, value);
                            break;

                        case "z_cn_title1":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.TitleAfter, value);
                            break;

                        case "z_co":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.Country, value);
                            break;

                        case "z_em":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.Email, value);
                            break;

                        case "z_ulice":
                            InitUserDataValue(config, UserDataGroups.AddressInfo, UserDataFields.Street, value);
                            break;

                        case "z_cislo":
                            InitUserDataValue(config, UserDataGroups.AddressInfo, UserDataFields.StreetNumber, value);
                            break;

                        case "z_obec":
                            InitUserDataValue(config, UserDataGroups.AddressInfo, UserDataFields.City, value);
                            break;

                        case "z_zip":
                            InitUserDataValue(config, UserDataGroups.AddressInfo, UserDataFields.ZipCode, value);
                            break;

                        case "remove_addr_from_req":
                            // InitUserDataValue inverts this flag: "1" stores AddAddressToRequest
                            // = false, "0" stores true, and any other text leaves it as it was.
                            InitUserDataValue(config, UserDataGroups.AddressInfo, UserDataFields.AddAddressToReq, value);
                            break;

                        case "check_empty_addr":
                            // Only "1" marks the address fields as required; any other value marks
                            // them not required. Only fields that already exist with a non-null
                            // IsRequired change, so the order of arguments against the address
                            // keys matters.
                            var status = value == "1";
                            SetAddressIsRequired(config, status);
                            break;

                        case "z_ou":
                            InitUserDataValue(config, UserDataGroups.OrgInfo, UserDataFields.OrgUnit, value);
                            break;

                        case "z_title0":
                            InitUserDataValue(config, UserDataGroups.OrgInfo, UserDataFields.WorkTitle1, value);
                            break;


                        case "z_or":
                            InitUserDataValue(config, UserDataGroups.OrgInfo, UserDataFields.OrgName, value);
                            break;

                        case "z_orgID":
                            // InitUserDataValue splits the combined id into type, country and
                            // value. A later mandatary_sn3_o_type or mandatary_sn3_o_value
                            // argument can overwrite the type or value part.
                            InitUserDataValue(config, UserDataGroups.OrgInfo, UserDataFields.OrgId, value);
                            break;


                        case "ikmpsv":
                            InitUserDataValue(config, UserDataGroups.CertInfo, UserDataFields.Ikmpsv, value);
                            break;

                        case "mandates":
                            // Format is "id;name" entries separated by '|', with empty entries
                            // dropped. Example: "A1;First|B2;Second" adds two MandateTypeModel
                            // items.
                            var mandates = value?.Split("|", StringSplitOptions.RemoveEmptyEntries);
                            InitStartupSettingsIfNull(config);
                            // The mandate settings and type list are created only when missing, so
                            // an existing list is kept and extended.
                            if (config.StartupSettings.MandateReqSettings == null)
                            {
                                config.StartupSettings.MandateReqSettings = new MandateReqSettingsModel();
                            }

                            var mandateReqSettings = config.StartupSettings.MandateReqSettings;

                            if (mandateReqSettings.MandateTypes == null)
                            {
                                mandateReqSettings.MandateTypes = new List<MandateTypeModel>();
                            }


                            // Items are appended, so repeating the argument adds to the list
                            // instead of replacing it.
                            foreach (var mandate in mandates)
                            {
                                var idNameArr = mandate.Split(";");
                                // Entries without ';' are skipped, and any part after the second
                                // ';' is ignored.
                                if (idNameArr == null || idNameArr.Length < 2) continue;

                                config.StartupSettings.MandateReqSettings.MandateTypes.Add(
                                    new MandateTypeModel() 
                                    { 
                                        Id = idNameArr[0], 
                                        Name = idNameArr[1] 
                                    });
                            }

                            break;

                        case "mustNotBeInSubject":
                            InitStartupSettingsIfNull(config);
                            if (config.StartupSettings.MandateReqSettings == null)
                            {
                                config.StartupSettings.MandateReqSettings = new MandateReqSettingsModel();
                            }

                            // True only for "1"; any other value stores false.
                            config.StartupSettings.MandateReqSettings.MandantInfoMustNotBeInSubject = value == "1";


                            break;
                        case "mandatarPersonalNumber":
                            InitStartupSettingsIfNull(config);
                            if (config.StartupSettings.MandateReqSettings == null)
                            {
                                config.StartupSettings.MandateReqSettings = new MandateReqSettingsModel();
                            }

                            config.StartupSettings.MandateReqSettings.MandatarPersonalNumber = value;

                            // The same value is also copied into the applicant's
                            // OtherSerialNumber, so both places hold it.
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.OtherSerialNumber, value);

                            break;

                        case "mandatary_sn_value":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.PersonalIdNumber, value);
                            break;

                        case "mandatary_sn2_type":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.DocType, value);
                            break;

                        case "mandatary_sn2_value":
                            InitUserDataValue(config, UserDataGroups.ApplicantInfo, UserDataFields.DocValue, value);
                            break;

                        case "mandatary_sn3_o_type":
                            InitUserDataValue(config, UserDataGroups.OrgInfo, UserDataFields.OrgIdType, value);
                            break;

                        case "mandatary_sn3_o_value":
                            InitUserDataValue(config, UserDataGroups.OrgInfo, UserDataFields.OrgIdValue, value);
                            break;

                        default:
                            break;
                    }
                }

            }
            catch(Exception ex)
            {
                // An exception ends the loop. Arguments after the failing one are not applied, but
                // those before it stay in config.
                log.LogError(ex, "ParseArgumentsToNcConfig() FAILED!!!");
            }

        }
        /// <summary>
        /// Encodes the input with code page 1250, then decodes those bytes as UTF-8. Text that came
        /// from UTF-8 bytes read as 1250 thus gets its intended characters back. Characters that
        /// cannot be mapped, or bytes that are not valid UTF-8, become the encoders' replacement
        /// characters.
        /// </summary>
        private static string Utf8ToDefault(ILogger log, string windows1250Str)
        {
            var windows1250Bytes = Encoding.GetEncoding(1250).GetBytes(windows1250Str);
            string str = Encoding.UTF8.GetString(windows1250Bytes);

            // log is null for secret values, so they are not written out.
            log?.LogInformation("Converted: Original string = {}; converted string = {}", windows1250Str, str);

            return str;
        }

        private static void InitStartupSettingsIfNull(NCConfigModel config)
        {
            // Creates StartupSettings only when it is missing, so existing startup values stay as
            // they are.
            if (config.StartupSettings == null) config.StartupSettings = new StartupSettingsModel();
        }
        /// <summary>
        /// Creates KeyInfoSettings on demand. The password, UPN and mode keys each set one property
        /// and return; every other key is treated as an EKU flag.
        /// </summary>
        private static void InitKeyInfoSettings(NCConfigModel config, string key, string value)
        {
            if (config.KeyInfoSettings == null)
            {
                config.KeyInfoSettings = new SetKeyInfoConfigModel();
            }

            switch (key)
            {
                case "passwd":
                    config.KeyInfoSettings.CertChallengePwd = value;
                    return;
                case "z_upn":
                    config.KeyInfoSettings.UpnValue = value;
                    return;
                case "expert":
                    // Only "1" selects expert mode; any other value selects classic.
                    config.KeyInfoSettings.SetKeyInfoMode = value == "1" ? SetKeyInfoModes.Expert : SetKeyInfoModes.Classic;
                    return;

                default:
                    break;
            }

            // The EKU list is created only once it is needed, so configs without EKU arguments
            // keep a null list.
            if (config.KeyInfoSettings.AdditionalEKUSettings == null)
            {
                config.KeyInfoSettings.AdditionalEKUSettings = new List<ExtendedKeyUsageModel>();
            }



            // A key with no mapping here falls back to TlsWebServerAuth.
            var eku = key switch
            {
                "EKU_TLSWebCliAut" => ExtendedKeyUsages.TlsWebClientAuth,
                "EKU_EmailProtection" or "EKU_EmalProtection" => ExtendedKeyUsages.EmailProtection,
                "EKU_MsSmartCardLogon" => ExtendedKeyUsages.MsSmartCardLogon,
                "EKU_MsDocumentSigning" => ExtendedKeyUsages.MsDocumentSigning,
                _ => ExtendedKeyUsages.TlsWebServerAuth,
            };


            // There is at most one entry per EKU. An existing entry only gets IsUsed updated and
            // keeps its IsEnabled and IsVisible; a new entry is added enabled and visible. IsUsed
            // is true only for "1", so repeated keys leave the last value.
            var ekuVal = config.KeyInfoSettings.AdditionalEKUSettings?.FirstOrDefault(x => x.Eku == eku);
            if (ekuVal == null)
            {

                var newEkuVal = new ExtendedKeyUsageModel()
                {
                    Eku = eku,
                    IsEnabled = true,
                    IsVisible = true,
                    IsUsed = value == "1"
                };
                config.KeyInfoSettings.AdditionalEKUSettings.Add(newEkuVal);
            }
            else
            {
                ekuVal.IsUsed = value == "1";
            }


        }
        /// <summary>
        /// First makes sure the group's container exists, then sets one field of it. The field's
        /// GenericField wrapper is created if missing, and only its Value changes, so other wrapper
        /// properties loaded earlier are kept. The field switch reads the container that the field
        /// belongs to, not the one named by group, so callers must pass the matching group or that
        /// container may still be null.
        /// </summary>
        private static void InitUserDataValue(NCConfigModel config, UserDataGroups group, UserDataFields field, string value)
        {

            // Every level is created lazily, so a config with no user data section can be filled
            // from arguments alone.
            if (config.UserDataSettings == null) config.UserDataSettings = new UserDataSettingsModel();

            switch (group)
            {
                case UserDataGroups.OrgInfo:
                    if (config.UserDataSettings.OrganizationInfo == null) config.UserDataSettings.OrganizationInfo = new OrganizationInfoModel();
                    break;
                case UserDataGroups.ApplicantInfo:
                    if (config.UserDataSettings.ApplicantInfo == null) config.UserDataSettings.ApplicantInfo = new PersonInfoModel();
                    break;
                case UserDataGroups.AddressInfo:
                    if (config.UserDataSettings.AddressInfo == null) config.UserDataSettings.AddressInfo = new AddressInfoModel();
                    break;
                case UserDataGroups.CertInfo:
                    if (config.UserDataSettings.CertificateInfo == null) config.UserDataSettings.CertificateInfo = new CertificateInfoModel();
                    break;

                default:
                    break;
            }

            switch (field)
            {
                case UserDataFields.TitleBefore:
                    if (config.UserDataSettings.ApplicantInfo.TitleBefore == null)
                    {
                        config.UserDataSettings.ApplicantInfo.TitleBefore = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.TitleBefore.Value = value;
                    break;
                case UserDataFields.FirstName:
                    if (config.UserDataSettings.ApplicantInfo.FirstName == null)
                    {
                        config.UserDataSettings.ApplicantInfo.FirstName = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.FirstName.Value = value;
                    break;
                case UserDataFields.LastName:
                    if (config.UserDataSettings.ApplicantInfo.LastName == null)
                    {
                        config.UserDataSettings.ApplicantInfo.LastName = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.LastName.Value = value;
                    break;
                case UserDataFields.TitleAfter:
                    if (config.UserDataSettings.ApplicantInfo.TitleAfter == null)
                    {
                        config.UserDataSettings.ApplicantInfo.TitleAfter = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.TitleAfter.Value = value;
                    break;
                case UserDataFields.PersonalIdNumber:
                    if (config.UserDataSettings.ApplicantInfo.PersonalIdNumber == null)
                    {
                        config.UserDataSettings.ApplicantInfo.PersonalIdNumber = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.PersonalIdNumber.Value = value;
                    break;

                case UserDataFields.Country:
                    if (config.UserDataSettings.ApplicantInfo.Country == null)
                    {
                        config.UserDataSettings.ApplicantInfo.Country = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.Country.Value = value;
                    break;

                case UserDataFields.Email:
                    if (config.UserDataSettings.ApplicantInfo.Email == null)
                    {
                        config.UserDataSettings.ApplicantInfo.Email = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.Email.Value = value;
                    break;

                case UserDataFields.DocType:
                    if (config.UserDataSettings.ApplicantInfo.DocumentType == null)
                    {
                        config.UserDataSettings.ApplicantInfo.DocumentType = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.DocumentType.Value = value;

                    break;

                case UserDataFields.DocValue:
                    if (config.UserDataSettings.ApplicantInfo.DocumentValue == null)
                    {
                        config.UserDataSettings.ApplicantInfo.DocumentValue = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.DocumentValue.Value = value;
                    break;

                case UserDataFields.OtherSerialNumber:
                    if (config.UserDataSettings.ApplicantInfo.OtherSerialNumber == null)
                    {
                        config.UserDataSettings.ApplicantInfo.OtherSerialNumber = new GenericField<string>();
                    }

                    config.UserDataSettings.ApplicantInfo.OtherSerialNumber.Value = value;
                    break;

                case UserDataFields.AddAddressToReq:
                    if (config.UserDataSettings.AddressInfo.AddAddressToRequest == null)
                    {
                        // The Value stays null unless "0" or "1" is given, which keeps "not
                        // specified" apart from true and false.
                        config.UserDataSettings.AddressInfo.AddAddressToRequest = new GenericField<bool?>();
                    }

                    if (value == "1") config.UserDataSettings.AddressInfo.AddAddressToRequest.Value = false;
                    if (value == "0") config.UserDataSettings.AddressInfo.AddAddressToRequest.Value = true;

                    break;

                case UserDataFields.Street:
                    if (config.UserDataSettings.AddressInfo.Street == null)
                    {
                        config.UserDataSettings.AddressInfo.Street = new GenericField<string>();
                    }

                    config.UserDataSettings.AddressInfo.Street.Value = value;
                    break;

                case UserDataFields.StreetNumber:
                    if (config.UserDataSettings.AddressInfo.StreetNumber == null)
                    {
                        config.UserDataSettings.AddressInfo.StreetNumber = new GenericField<string>();
                    }

                    config.UserDataSettings.AddressInfo.StreetNumber.Value = value;
                    break;

                case UserDataFields.City:
                    if (config.UserDataSettings.AddressInfo.City == null)
                    {
                        config.UserDataSettings.AddressInfo.City = new GenericField<string>();
                    }

                    config.UserDataSettings.AddressInfo.City.Value = value;
                    break;

                case UserDataFields.ZipCode:
                    if (config.UserDataSettings.AddressInfo.ZipCode == null)
                    {
                        config.UserDataSettings.AddressInfo.ZipCode = new GenericField<string>();
                    }

                    config.UserDataSettings.AddressInfo.ZipCode.Value = value;
                    break;

                case UserDataFields.OrgUnit:
                    if (config.UserDataSettings.OrganizationInfo.OrgUnit1 == null)
                    {
                        config.UserDataSettings.OrganizationInfo.OrgUnit1 = new GenericField<string>();
                    }

                    config.UserDataSettings.OrganizationInfo.OrgUnit1.Value = value;
                    break;

                case UserDataFields.WorkTitle1:
                    if (config.UserDataSettings.OrganizationInfo.OrgWorkTitle1 == null)
                    {
                        config.UserDataSettings.OrganizationInfo.OrgWorkTitle1 = new GenericField<string>();
                    }

                    config.UserDataSettings.OrganizationInfo.OrgWorkTitle1.Value = value;
                    break;

                case UserDataFields.OrgName:
                    if (config.UserDataSettings.OrganizationInfo.OrgName == null)
                    {
                        config.UserDataSettings.OrganizationInfo.OrgName = new GenericField<string>();
                    }

                    config.UserDataSettings.OrganizationInfo.OrgName.Value = value;
                    break;

                case UserDataFields.OrgId:
                    // Splits by position: characters 0 to 2 become OrgIdType, characters 3 to 4
                    // become OrgCountry, and everything from index 6 becomes OrgIdValue. The
                    // character at index 5 is dropped. Example: "ABCDE-123" gives "ABC", "DE" and
                    // "123". Shorter values set only the parts they reach, so a length of 5 or 6
                    // sets no value.
                    if (value?.Length >= 3)
                    {
                        if (config.UserDataSettings.OrganizationInfo.OrgIdType == null)
                        {
                            config.UserDataSettings.OrganizationInfo.OrgIdType = new GenericField<string>();
                        }

                        config.UserDataSettings.OrganizationInfo.OrgIdType.Value = value?[..3];
                    }
                    if (value?.Length >= 5)
                    {
                        if (config.UserDataSettings.OrganizationInfo.OrgCountry == null)
                        {
                            config.UserDataSettings.OrganizationInfo.OrgCountry = new GenericField<string>();
                        }

                        // Substring(3,2) needs at least five characters, and the length check
                        // above ensures that.
                        config.UserDataSettings.OrganizationInfo.OrgCountry.Value = value?.Substring(3,2);
                    }
                    if (value?.Length > 6)
                    {
                        if (config.UserDataSettings.OrganizationInfo.OrgIdValue == null)
                        {
                            config.UserDataSettings.OrganizationInfo.OrgIdValue = new GenericField<string>();
                        }

                        // Takes the text from index 6 on. Requiring more than six characters keeps
                        // the result from being empty.
                        config.UserDataSettings.OrganizationInfo.OrgIdValue.Value = value?[6..];
                    }

                    break;

                case UserDataFields.OrgIdType:
                    if (config.UserDataSettings.OrganizationInfo.OrgIdType == null)
                    {
                        config.UserDataSettings.OrganizationInfo.OrgIdType = new GenericField<string>();
                    }

                    config.UserDataSettings.OrganizationInfo.OrgIdType.Value = value;

                    break;

                case UserDataFields.OrgIdValue:
                    if (config.UserDataSettings.OrganizationInfo.OrgIdValue == null)
                    {
                        config.UserDataSettings.OrganizationInfo.OrgIdValue = new GenericField<string>();
                    }

                    config.UserDataSettings.OrganizationInfo.OrgIdValue.Value = value;
                    break;

                case UserDataFields.Ikmpsv:
                    if (config.UserDataSettings.CertificateInfo.IsIkMpsv == null)
                    {
                        config.UserDataSettings.CertificateInfo.IsIkMpsv = new GenericField<bool?>();
                    }

                    // True only for "1"; any other value stores false.
                    config.UserDataSettings.CertificateInfo.IsIkMpsv.Value = value == "1";
                    break;

                default:
                    break;
            }

        }
        /// <summary>
        /// Creates nothing. A missing container or field, or one whose IsRequired is null, is left
        /// alone, so the effect depends on address data already being in place.
        /// </summary>
        private static void SetAddressIsRequired(NCConfigModel config, bool isRequired)
        {
            if(config.UserDataSettings?.AddressInfo?.Street?.IsRequired != null)
            {
                config.UserDataSettings.AddressInfo.Street.IsRequired = isRequired;
            }

            if (config.UserDataSettings?.AddressInfo?.StreetNumber?.IsRequired != null)
            {
                config.UserDataSettings.AddressInfo.StreetNumber.IsRequired = isRequired;
            }

            if (config.UserDataSettings?.AddressInfo?.City?.IsRequired != null)
            {
                config.UserDataSettings.AddressInfo.City.IsRequired = isRequired;
            }

            if (config.UserDataSettings?.AddressInfo?.ZipCode?.IsRequired != null)
            {
                config.UserDataSettings.AddressInfo.ZipCode.IsRequired = isRequired;
            }
        }
        /// <summary>
        /// Enum names, matched case-sensitively, and numeric strings accepted by Enum.TryParse set
        /// the master type directly. The short codes QC, QD and SC map to fixed types. Any other
        /// value only makes sure StartupSettings exists.
        /// </summary>
        private static void TryParseReqType(NCConfigModel config, string reqType)
        {
            if (config.StartupSettings == null) config.StartupSettings = new StartupSettingsModel();

            if (Enum.TryParse<RequestTypes>(reqType, out var type))
            {

                config.StartupSettings.TargetReqType = type;
            }

            else if (reqType == "QC")
            {
                config.StartupSettings.TargetReqType = RequestTypes.Q_PE_CZ;
            }
            else if (reqType == "QD")
            {
                // QD is the only code that sets both types. Its slave type stays set if a later
                // value changes only the master.
                config.StartupSettings.TargetReqType = RequestTypes.Q_TW_CZ;
                config.StartupSettings.TargetSlaveReqType = RequestTypes.S_TW;
            }
            else if (reqType == "SC")
            {
                config.StartupSettings.TargetReqType = RequestTypes.S_PE;
            }
        }
    }
}
