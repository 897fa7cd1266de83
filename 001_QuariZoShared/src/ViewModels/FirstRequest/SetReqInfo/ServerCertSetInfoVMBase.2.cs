/*
 * Backs the form where a user enters applicant, organization, address, domain-name and PSD2 data
 * for a server certificate request. The constructor takes these section models from the stored
 * user settings and the combo-box lists from the item source service, adds a "none" entry where a
 * field is optional, localizes names and fills empty selections. GoNext validates every section,
 * checks extra domain names for SSL or QWAC requests, has the request manager build and
 * profile-validate the request items, then stores them with user XML and a SAN on the shared
 * request info and opens the key page. A language-change event subscribed in the constructor and
 * removed in the finalizer keeps the texts localized.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Utils;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Builders.Other;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using static ICA.CertificateProfiles.Definitions.X509Names.X509Name;

namespace QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo
{
    public class ServerCertSetInfoVMBase : ObservableObject
    {
        private readonly ILogger<ServerCertSetInfoVMBase> _log;
        protected readonly RequestManager _reqManager;
        protected readonly INavigationManager _navManager;
        protected readonly ISnackBarService _snackService;
        protected readonly NCConfigManager _configManager;
        protected readonly CbItemSourceService _cbItemSourceService;
        protected readonly ILocProv _locProv;
        protected readonly IMsgDialog _msgService;

        #region Properties

        /// <summary>
        /// Form sections bound to the view, assigned once in the constructor and read by
        /// validation, request building, SAN creation and the field rules.
        /// </summary>
        public PersonInfoModel ApplicantInfo { get; set; }
        public OrganizationInfoModel OrganizationInfo { get; set; }
        public SslDomainNamesModel SslDomainNames { get; set; }
        public AddressInfoModel AddressInfo { get; set; }
        public Psd2InfoModel Psd2Info { get; set; }

        /// <summary>
        /// Item sources for the combo boxes, whose entries are re-localized on language change.
        /// </summary>
        public List<CbItemSource> Countries { get; set; }
        public List<CbItemSource> OrgCountries { get; set; }
        public List<CbItemSource> Psd2Countries { get; set; }
        public List<CbItemSource> OrgIdTypes { get; set; }
        public List<CbItemSource> BussinessCategories { get; set; }

        #endregion Properties

        public ServerCertSetInfoVMBase(ILogger<ServerCertSetInfoVMBase> log, RequestManager reqManager, INavigationManager navManager, ISnackBarService snackService, NCConfigManager configManager, CbItemSourceService cbItemSourceService, ILocProv locProv, IMsgDialog msgService)
        {
            _log = log;
            _reqManager = reqManager;
            _navManager = navManager;
            _snackService = snackService;
            _configManager = configManager;
            _cbItemSourceService = cbItemSourceService;
            _locProv = locProv;
            _msgService = msgService;

            Countries = _cbItemSourceService.Countries;
            OrgCountries = _cbItemSourceService.Countries;
            Psd2Countries = _cbItemSourceService.Countries;
            OrgIdTypes = _cbItemSourceService.OrgIdTypes;
            BussinessCategories = _cbItemSourceService.BusinnessCategories;

            // Section models come from the stored user settings rather than being created here, so
            // values already saved in the configuration appear in the form.
            ApplicantInfo = _configManager.Config.UserDataSettings.ApplicantInfo;
            OrganizationInfo = _configManager.Config.UserDataSettings.OrganizationInfo;
            AddressInfo = _configManager.Config.UserDataSettings.AddressInfo;
            SslDomainNames = _configManager.Config.UserDataSettings.SslDomainNames;
            Psd2Info = _configManager.Config.UserDataSettings.Psd2Info;

            DisableValidation(); //Must always be disabled at start

            // An optional field gets the "none" entry at index 0; because InitCbSelections later
            // picks the first list item for empty values, an empty optional field ends up on
            // "none" instead of a real country or ID type.
            if (ApplicantInfo.Country != null && ApplicantInfo.Country.IsRequired == false)
            {
                Countries.Insert(0, _cbItemSourceService.CountryNone);
            }

            if (OrganizationInfo.OrgCountry != null && OrganizationInfo.OrgCountry.IsRequired == false)
            {
                OrgCountries.Insert(0, _cbItemSourceService.CountryNone);
            }

            if (Psd2Info.RegisterCountry != null && Psd2Info.RegisterCountry.IsRequired == false)
            {
                Psd2Countries.Insert(0, _cbItemSourceService.CountryNone);
            }

            if (OrganizationInfo.OrgIdType != null && OrganizationInfo.OrgIdType.IsRequired == false)
            {
                OrgIdTypes.Insert(0, _cbItemSourceService.OrgIdNone);
            }

            // Localizes everything once for the current language before subscribing, so the first
            // display does not wait for a language change.
            OnLanguageChanged(_configManager.Config.Language.GetValueOrDefault());

            _locProv.LangChanged += OnLanguageChanged;

            // Must run after the "none" entries are inserted, since it reads the first item of
            // each list.
            InitCbSelections();
        }

        ~ServerCertSetInfoVMBase()
        {
            _locProv.LangChanged -= OnLanguageChanged;
        }

        /// <summary>
        /// Refreshes each section model and updates the long name of every combo-box item to the
        /// new language; null sections or lists are skipped, so this is safe to call before
        /// everything is assigned.
        /// </summary>
        private void OnLanguageChanged(AppLanguage newLang)
        {
            ApplicantInfo?.RefreshValues();
            OrganizationInfo?.RefreshValues();
            AddressInfo?.RefreshValues();
            SslDomainNames?.RefreshValues();
            Psd2Info?.RefreshValues();

            Countries?.ForEach(x =>
            {
                x.LongName?.UpdateValue(newLang);
            });

            OrgCountries?.ForEach(x =>
            {
                x.LongName?.UpdateValue(newLang);
            });

            Psd2Countries?.ForEach(x =>
            {
                x.LongName?.UpdateValue(newLang);
            });

            OrgIdTypes?.ForEach(x =>
            {
                x.LongName?.UpdateValue(newLang);
            });

            BussinessCategories?.ForEach(x =>
            {
                x.LongName?.UpdateValue(newLang);
            });
        }

        /// <summary>
        /// Ties the registrator name to the PSD2 register country: the two listed codes force a
        /// fixed name and lock the field, while any other value, including null, empties the field
        /// and unlocks it, which also erases a name typed earlier whenever it runs with such a
        /// country.
        /// </summary>
        public void CheckPsd2CountryValue()
        {
            if (Psd2Info.RegisterCountry?.Value == "CZ")
            {
                Psd2Info.RegistratorName.Value = "CNB";
                Psd2Info.RegistratorName.IsEnabled = false;
            }
            else if (Psd2Info.RegisterCountry?.Value == "SK")
            {
                Psd2Info.RegistratorName.Value = "NBS";
                Psd2Info.RegistratorName.IsEnabled = false;
            }
            else
            {
                Psd2Info.RegistratorName.Value = "";
                Psd2Info.RegistratorName.IsEnabled = true;
            }
        }

        #region Properties
        #region Metody

        public ICommand CommandGoNext { get; set; }

        /// <summary>
        /// Validuje udaje a pokud jsou OK, vytvori z nich request a pokracuje dalsi strankou
        /// </summary>
        /// <returns></returns>
        protected async Task GoNext()
        {
            try
            {
                _log.LogInformation("GoNext....");

                // Each section's IsValid is called on its own line before the results are
                // combined, so every section is checked even when an earlier one has already
                // failed.
                bool applicantInfoValidated = ApplicantInfo.IsValid();
                bool organizationInfoValidated = OrganizationInfo.IsValid();
                bool addressInfoValidated = AddressInfo.IsValid();
                bool sslDomainNamesValidated = SslDomainNames.IsValid();
                bool psd2InfoValidated = Psd2Info.IsValid();

                if (!(applicantInfoValidated && organizationInfoValidated && addressInfoValidated && sslDomainNamesValidated && psd2InfoValidated))
                {
                    _log.LogWarning("Fields are invalid. Cancelling GoNext");
                    _snackService.ShowDefaultSnack(_locProv.GetVal("PersonalCertSetInfoVMBase_RequiredFieldsNotFilled"), 6000);
                    return;
                }
                    
                // Domain names are checked only for SSL requests or QWAC requests; other request
                // types skip straight to profile validation.
                if (_reqManager.ReqInfo.RequestType == RequestTypes.SSL || _reqManager.ReqInfo.IsQwac)
                {
                    _log.LogInformation("SSL request - validating domain names");
                    string dnsValidationErrors = ValidateDnsNames();
                    if (!string.IsNullOrWhiteSpace(dnsValidationErrors))
                    {
                        _log.LogWarning("SSL request - domain names are invalid. Cancelling GoNext");
                        // The message is the localized header, a blank line, one line per rejected
                        // domain name, and the localized footer.
                        await _msgService.ShowErrorAsync($"{_locProv.GetVal("ServerCertSetInfoVMBase_DnsValidationFailedPart1")}:{Environment.NewLine}{Environment.NewLine}{dnsValidationErrors}{Environment.NewLine}{_locProv.GetVal("ServerCertSetInfoVMBase_DnsValidationFailedPart2")}");
                        return;
                    }
                }

                _log.LogInformation($"Validating data against profile validator...");
                var validationErrors = new ICA.CertificateProfiles.Validators.ValidationErrorCollection();
                bool validated = false;
                // The request manager builds the request items and reports through the out
                // parameters whether they pass the certificate profile; the initial values above
                // are overwritten by that call.
                var itmes = _reqManager.MakeAndValidateServerCertificate(ApplicantInfo, OrganizationInfo, AddressInfo, SslDomainNames, Psd2Info, out validated, out validationErrors);

                if (!validated || validationErrors?.Count > 0)
                {
                    var sb = new StringBuilder();
                    sb.Append($"{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart1")}:{Environment.NewLine}{Environment.NewLine}");
                    // Each profile error is shown by its localized resource text when one exists,
                    // otherwise as property name and raw error message.
                    foreach(var err in validationErrors)
                    {
                        var locMsg = _locProv.GetVal(err.ErrMsgResKey);
                        if(!string.IsNullOrWhiteSpace(locMsg))
                            sb.AppendLine(locMsg);
                        else
                            sb.AppendLine($"{err.PropertyName} - {err.ErrorMessage}");
                    }
                    sb.Append($"{Environment.NewLine}{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart2")}");

                    await _msgService.ShowErrorAsync(sb.ToString());

                    return;
                }

                // Items, user XML and SAN are written to the shared request info only after all
                // checks pass, so a rejected attempt does not change what the later pages use.
                _reqManager.ReqInfo.ReqItems = itmes;
                _reqManager.ReqInfo.XmlReqUserData = TalnevoRequestUtils.GetUserElement(_reqManager.ReqInfo, ApplicantInfo, OrganizationInfo, AddressInfo, null);

                _log.LogInformation("Gettings dns names...");
                List<GeneralNameModel>? sanItems = GetSanItems();
                _log.LogInformation("Dns names: {}", sanItems?.ToJson());
                // The SAN extension is built as non-critical and only when there is at least one
                // name; with no email and no domain names the request info's SAN is left as it
                // was.
                if (sanItems != null && sanItems.Count > 0)
                {
                    _log.LogInformation("Creating SAN...");
                    var builder = new SubjectAlternativeNameBuilder()
                                    .SetCritical(false);
                    foreach (var item in sanItems)
                    {
                        builder = builder.AddGeneralName(item);
                    }

                    _reqManager.ReqInfo.San = builder.Build();
                }

                _log.LogInformation("GoNext completed. Continuing on another page (SetKeyInfo)");

                _navManager.SetUc(PageNames.SetKeyInfo, true);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "SharedSetProfile FAILED!!!");
                _snackService.ShowDefaultSnack($"{_locProv.GetVal("PersonalCertSetInfoVMBase_GoNextFailed")} - {ex.Message}", 6000);
            }
        }

        /// <summary>
        /// Applies the configured copy rules and then the join-and-copy rules for the property path
        /// that changed, passing this view model as the object the rules work on.
        /// </summary>
        public void TryApplyRules(string propPath)
        {
            FieldRulesUtils.ApplyCopyRules(_log, _configManager.Config?.FieldRules?.CopyRules, this, propPath);
            FieldRulesUtils.ApplyJoinAndCopyRules(_log, _configManager.Config?.FieldRules?.JoinAndCopyRules, this, propPath);
        }

        /// <summary>
        /// Collects the SAN entries: the applicant email as an RFC822 name when present, then every
        /// non-blank string field of the domain-name section as a DNS name, in the order reflection
        /// returns the properties.
        /// </summary>
        private List<GeneralNameModel>? GetSanItems()
        {
            var sanItems = new List<GeneralNameModel>();

            //Add email if provided
            if (!string.IsNullOrWhiteSpace(ApplicantInfo?.Email?.Value))
                sanItems.Add(new GeneralNameModel(OpenSslGeneralNameType.RFC822, ApplicantInfo.Email.Value, OpenSslDataType.V_ASN1_IA5STRING, null));

            if (SslDomainNames == null)
                return sanItems;

            var props = typeof(SslDomainNamesModel).GetProperties();
            foreach (var prop in props)
            {
                // Title, IsVisible and IsExpanded are section metadata, not domain names; any
                // other property that is not a string field becomes null through the cast and is
                // skipped by the blank check.
                if (prop.Name == "Title" || prop.Name == "IsVisible" || prop.Name == "IsExpanded")
                    continue;

                var fld = prop.GetValue(SslDomainNames) as GenericField<string>;
                if (!string.IsNullOrWhiteSpace(fld?.Value))
                    sanItems.Add(new GeneralNameModel(OpenSslGeneralNameType.DNS, fld.Value, OpenSslDataType.V_ASN1_IA5STRING, null));
            }

            return sanItems;
        }

        /// <summary>
        /// Returns an empty string when every extra domain name is acceptable, otherwise one line
        /// per failing field with its header and a localized message.
        /// </summary>
        private string ValidateDnsNames()
        {
            var sb = new StringBuilder();

            var props = typeof(SslDomainNamesModel).GetProperties();
            foreach (var prop in props)
            {
                // DnsName1 is excluded because it is the name the others are compared against;
                // only the remaining filled fields are checked.
                if (prop.Name == "Title" || prop.Name == "IsVisible" || prop.Name == "IsExpanded" || prop.Name == "DnsName1")
                    continue;

                var fld = prop.GetValue(SslDomainNames) as GenericField<string>;
                if (string.IsNullOrWhiteSpace(fld?.Value))
                    continue;

                if (!fld.Value.EndsWith("." + ApplicantInfo?.CommonName?.Value))
                    sb.AppendLine($"{fld.Header?.Value} - {_locProv.GetVal("ServerCertSetInfoVMBase_DnsNameNotEqualToFirst")}");
            }

            return sb.ToString();
        }

        private void InitCbSelections()
        {
            // Empty selections default to the first list item. Fields missing from the stored
            // settings are skipped.
            if (string.IsNullOrWhiteSpace(ApplicantInfo.Country?.Value) && ApplicantInfo.Country != null)
            {
                // The null-forgiving operator only silences the nullable warning; the condition
                // above has already ensured the field exists.
                ApplicantInfo.Country!.Value = Countries?.FirstOrDefault()?.ShortName;
            }

            if (string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdType?.Value) && OrganizationInfo.OrgIdType != null)
            {
                OrganizationInfo.OrgIdType!.Value = OrgIdTypes?.FirstOrDefault()?.ShortName;
            }

            if (string.IsNullOrWhiteSpace(OrganizationInfo.OrgCountry?.Value) && OrganizationInfo.OrgCountry != null)
            {
                OrganizationInfo.OrgCountry!.Value = Countries?.FirstOrDefault()?.ShortName;
            }
        }

        /// <summary>
        /// Turns off validation in all five sections, skipping any that are null; EnableValidation
        /// below is its counterpart.
        /// </summary>
        public void DisableValidation()
        {
            ApplicantInfo?.DisableValidation();
            AddressInfo?.DisableValidation();
            OrganizationInfo?.DisableValidation();
            SslDomainNames?.DisableValidation();
            Psd2Info?.DisableValidation();
        }

        public void EnableValidation()
        {
            ApplicantInfo?.EnableValidation();
            AddressInfo?.EnableValidation();
            OrganizationInfo?.EnableValidation();
            SslDomainNames?.EnableValidation();
            Psd2Info?.EnableValidation();
        }
        #endregion Metody

        #endregion Vlastni
    }
}
