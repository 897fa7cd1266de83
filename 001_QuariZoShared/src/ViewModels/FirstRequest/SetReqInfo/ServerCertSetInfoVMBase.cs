/*
 * Backs the page where a server-certificate request's applicant, organization, address, SSL
 * domain-name and PSD2 data is entered, checked and stored before moving to key settings. The
 * constructor loads the field models from the configuration, fills the combo-box lists, keeps
 * validation off and follows language changes. GoNext runs a fixed chain: field checks,
 * domain-name suffix checks for SSL or QWAC requests, profile validation through RequestManager,
 * an email-verification notice, and then saving request items, user XML and a Subject Alternative
 * Name into RequestManager.ReqInfo. A failed step stops the chain and leaves the page open.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Utils;
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.CertificateProfiles.Validators;
using ICA.NET.ICAPKI2.Builders.Other;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo
{
    /// <summary>
    /// Meant as a shared base: most services are protected, and CommandGoNext is left for a caller
    /// to assign, since nothing here sets it.
    /// </summary>
    public class ServerCertSetInfoVMBase : ObservableObject
    {
        #region "IoC"

        private readonly ILogger<ServerCertSetInfoVMBase> _log;
        protected readonly RequestManager _reqManager;
        protected readonly INavigationManager _navManager;
        protected readonly ISnackBarService _snackService;
        protected readonly NCConfigManager _configManager;
        protected readonly CbItemSourceService _cbItemSourceService;
        protected readonly ILocProv _locProv;
        protected readonly IMsgDialog _msgService;
        private readonly ICAClient _caClient;

        /// <summary>
        /// Order matters here: the lists and models must be set before the none entries are
        /// inserted, before OnLanguageChanged localizes them, and before InitCbSelections picks
        /// defaults.
        /// </summary>
        public ServerCertSetInfoVMBase(ILogger<ServerCertSetInfoVMBase> log, RequestManager reqManager, INavigationManager navManager,
            ISnackBarService snackService, NCConfigManager configManager, CbItemSourceService cbItemSourceService,
            ILocProv locProv, IMsgDialog msgService, ICAClient caClient)
        {
            _log = log;
            _reqManager = reqManager;
            _navManager = navManager;
            _snackService = snackService;
            _configManager = configManager;
            _cbItemSourceService = cbItemSourceService;
            _locProv = locProv;
            _msgService = msgService;
            _caClient = caClient;

            Countries = _cbItemSourceService.Countries;
            OrgCountries = _cbItemSourceService.Countries;
            Psd2Countries = _cbItemSourceService.Countries;
            OrgIdTypes = _cbItemSourceService.OrgIdTypes;
            BussinessCategories = _cbItemSourceService.BusinnessCategories;

            // The models come from the configuration's UserDataSettings, so values typed on this
            // page are stored on those configuration objects.
            ApplicantInfo = _configManager.Config.UserDataSettings.ApplicantInfo;
            OrganizationInfo = _configManager.Config.UserDataSettings.OrganizationInfo;
            AddressInfo = _configManager.Config.UserDataSettings.AddressInfo;
            SslDomainNames = _configManager.Config.UserDataSettings.SslDomainNames;
            Psd2Info = _configManager.Config.UserDataSettings.Psd2Info;

            // Validation starts switched off; only EnableValidation turns it back on for all five
            // models.
            DisableValidation();

            // An optional field gets the none entry at index 0, so InitCbSelections can later
            // choose "none" for it. A required field gets no such entry.
            if (ApplicantInfo.Country is not null &&
                ApplicantInfo.Country.IsRequired is false)
            {
                Countries.Insert(0, _cbItemSourceService.CountryNone);
            }

            if (OrganizationInfo.OrgCountry is not null &&
                OrganizationInfo.OrgCountry.IsRequired is false)
            {
                OrgCountries.Insert(0, _cbItemSourceService.CountryNone);
            }

            if (Psd2Info.RegisterCountry is not null &&
                Psd2Info.RegisterCountry.IsRequired is false)
            {
                Psd2Countries.Insert(0, _cbItemSourceService.CountryNone);
            }

            if (OrganizationInfo.OrgIdType is not null &&
                OrganizationInfo.OrgIdType.IsRequired is false)
            {
                OrgIdTypes.Insert(0, _cbItemSourceService.OrgIdNone);
            }

            // Localizes the values once for the configured language (the enum default if none is
            // set), then follows later changes through the LangChanged event.
            OnLanguageChanged(_configManager.Config.Language.GetValueOrDefault());
            _locProv.LangChanged += OnLanguageChanged;
            InitCbSelections();
        }

        /// <summary>
        /// Removes the LangChanged handler so the localization provider stops calling this
        /// instance.
        /// </summary>
        ~ServerCertSetInfoVMBase()
        {
            _locProv.LangChanged -= OnLanguageChanged;
        }
        #region "Properties"

        public PersonInfoModel ApplicantInfo { get; set; }
        public OrganizationInfoModel OrganizationInfo { get; set; }
        public SslDomainNamesModel SslDomainNames { get; set; }
        public AddressInfoModel AddressInfo { get; set; }
        public Psd2InfoModel Psd2Info { get; set; }
        public List<CbItemSource> Countries { get; set; }
        public List<CbItemSource> OrgCountries { get; set; }
        public List<CbItemSource> Psd2Countries { get; set; }
        public List<CbItemSource> OrgIdTypes { get; set; }
        public List<CbItemSource> BussinessCategories { get; set; }

        /// <summary>
        /// Refreshes the five models and updates the long name of every combo-box item to the new
        /// language. The null checks cover a call made before the lists are assigned.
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
        /// For register country "CZ" or "SK" the registrator name is set to a fixed value and
        /// locked. Any other country clears the name and unlocks it, which also wipes a value the
        /// user typed before.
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

        #endregion

        #endregion

        #region "Commands"

        /// <summary>
        /// Left unset by this class; a derived class or caller must assign it, presumably wrapping
        /// GoNext.
        /// </summary>
        public ICommand CommandGoNext { get; set; }

        #endregion

        #region "Command functions"

        /// <summary>
        /// Each failing check returns early and leaves ReqInfo unchanged. Any exception is logged
        /// and shown in a snack bar with its message instead of being thrown on.
        /// </summary>
        protected async Task GoNext()
        {
            try
            {
                _log.LogInformation("GoNext....");

                // All five IsValid calls run before the combined check, so every model is
                // evaluated even after the first one fails.
                bool infoInvalid = ApplicantInfo.IsValid() is false;
                bool orgInvalid = OrganizationInfo.IsValid() is false; ;
                bool addressInvalid = AddressInfo.IsValid() is false; ;
                bool dnsInvalid = SslDomainNames.IsValid() is false; ;
                bool psd2Invalid = Psd2Info.IsValid() is false; ;

                if (infoInvalid || orgInvalid || addressInvalid || dnsInvalid || psd2Invalid)
                {
                    _log.LogWarning("Fields are invalid. Cancelling GoNext");
                    _snackService.ShowDefaultSnack(_locProv.GetVal("PersonalCertSetInfoVMBase_RequiredFieldsNotFilled"));
                    return;
                }

                // Domain-name suffix checks run for SSL requests and also for other request types
                // marked as QWAC.
                if (_reqManager.ReqInfo.RequestType == RequestTypes.SSL || _reqManager.ReqInfo.IsQwac is true)
                {
                    _log.LogInformation("SSL request - validating domain names");
                    var dnsValResults = ValidateDnsNames();
                    if (string.IsNullOrWhiteSpace(dnsValResults) is false)
                    {
                        _log.LogWarning("SSL request - domain names are invalid. Cancelling GoNext");
                        await _msgService.ShowErrorAsync($"{_locProv.GetVal("ServerCertSetInfoVMBase_DnsValidationFailedPart1")}:" + Environment.NewLine +
                            Environment.NewLine + dnsValResults + Environment.NewLine +
                            _locProv.GetVal("ServerCertSetInfoVMBase_DnsValidationFailedPart2"));
                        return;
                    }
                }

                _log.LogInformation("Validating data against profile validator...");

                // The initial values are overwritten by the out parameters of the next call.
                var validationResult = new ValidationErrorCollection();
                X509NameCollection reqItems;
                bool valid = false;

                reqItems = _reqManager.MakeAndValidateServerCertificate(ApplicantInfo, OrganizationInfo, AddressInfo, SslDomainNames, Psd2Info, out valid, out validationResult);

                // Rejects the data when the flag is false or when any error was returned, even if
                // the flag says valid.
                if ((valid is false) || (validationResult?.Count > 0))
                {
                    StringBuilder sb = new();

                    sb.Append($"{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart1")}:{Environment.NewLine}{Environment.NewLine}");
                    foreach (var vr in validationResult)
                    {
                        // Uses the localized message for the error's resource key. An empty lookup
                        // falls back to the property name and raw error text.
                        var localizedErrMsg = _locProv.GetVal(vr.ErrMsgResKey);

                        if (string.IsNullOrWhiteSpace(localizedErrMsg))
                        {
                            sb.AppendLine($"{vr.PropertyName} - {vr.ErrorMessage}");
                        }
                        else
                        {
                            sb.AppendLine(localizedErrMsg);
                        }
                    }
                    sb.Append($"{Environment.NewLine}{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart2")}");

                    await _msgService.ShowErrorAsync(sb.ToString());
                    return;
                }

                // Only informs the user: an unverified email shows a message but does not stop the
                // request.
                if (string.IsNullOrWhiteSpace(ApplicantInfo.Email?.Value) is false)
                {
                    _log.LogInformation("Email is filled, checking if it is verified...");
                    await _msgService.ShowWaitDialogAsync(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNext_EmailVerify"));
                    var commonName = reqItems?.FirstOrDefault(x => x.OID == "2.5.4.3")?.Data;
                    var isEmailVerified = await _caClient.IsEmailVerifiedAsync(ApplicantInfo.Email.Value, commonName ?? "");
                    _msgService.HideWaitDialog();

                    if (isEmailVerified is false)
                    {
                        await _msgService.ShowInfoAsync(string.Format(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNext_EmailNotVerified"), ApplicantInfo.Email.Value));
                    }
                }

                //SAVE REQUEST INFO
                _reqManager.ReqInfo.ReqItems = reqItems;
                // Saved only after every check passed, so ReqInfo never holds items that failed
                // validation.
                _reqManager.ReqInfo.XmlReqUserData = TalnevoRequestUtils.GetUserElement(_reqManager.ReqInfo, ApplicantInfo, OrganizationInfo, AddressInfo);

                _log.LogInformation("Gettings dns names...");
                // The email is added as an RFC 822 name, followed by every filled domain name,
                // including DnsName1.
                var sanItems = GetSanItems();
                _log.LogInformation("Dns names: {}", sanItems is not null ? Helpers.ToJson(sanItems) : null);

                // With no email and no domain names the list is empty and ReqInfo.San is left as
                // it was.
                if (sanItems?.Count > 0)
                {
                    _log.LogInformation("Creating SAN...");
                    // The extension is marked non-critical, and names are added in list order.
                    var sanBuilder = new SubjectAlternativeNameBuilder().SetCritical(false);
                    foreach (var sanItem in sanItems)
                    {
                        sanBuilder = sanBuilder.AddGeneralName(sanItem);
                    }

                    _reqManager.ReqInfo.San = sanBuilder.Build();
                }

                _log.LogInformation("GoNext completed. Continuing on another page (SetKeyInfo)");
                // Navigation happens only after the request info is saved.
                _navManager.SetUc(PageNames.SetKeyInfo);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "SharedSetProfile FAILED!!!");
                _snackService.ShowDefaultSnack(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNextFailed") + " - " + ex.Message);
            }

        }
        #endregion

        #region "Functions"
        /// <summary>
        /// Copy rules run before join-and-copy rules for the changed property path. A missing
        /// configuration or FieldRules passes null rule lists.
        /// </summary>
        public void TryApplyRules(string propPath)
        {
            FieldRulesUtils.ApplyCopyRules(_log, _configManager.Config?.FieldRules?.CopyRules, this, propPath);
            FieldRulesUtils.ApplyJoinAndCopyRules(_log, _configManager.Config?.FieldRules?.JoinAndCopyRules, this, propPath);
        }

        /// <summary>
        /// Returns an empty list, never null, when nothing is filled. When SslDomainNames is null,
        /// the list holds at most the email.
        /// </summary>
        private List<GeneralNameModel>? GetSanItems()
        {
            List<GeneralNameModel> result = new();

            if (string.IsNullOrWhiteSpace(ApplicantInfo?.Email?.Value) is false)
            {
                result.Add(new GeneralNameModel(OpenSslGeneralNameType.Rfc822Name, ApplicantInfo.Email.Value, OpenSslDataType.V_ASN1_UTF8STRING));
            }

            if (SslDomainNames is null)
            {
                return result;
            }

            // Reads SslDomainNamesModel by reflection, skipping its Title, IsVisible and
            // IsExpanded properties. Any other property that is not a GenericField<string> casts
            // to null and is skipped.
            foreach (var prop in typeof(SslDomainNamesModel).GetProperties())
            {
                if (prop.Name == "Title" || prop.Name == "IsVisible" || prop.Name == "IsExpanded")
                {
                    continue;
                }

                var propVal = prop.GetValue(SslDomainNames) as GenericField<string>;
                if (string.IsNullOrWhiteSpace(propVal?.Value) is false)
                {
                    result.Add(new GeneralNameModel(OpenSslGeneralNameType.DnsName, propVal.Value!, OpenSslDataType.V_ASN1_UTF8STRING));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one localized line per failing domain name, or an empty string when all pass;
        /// GoNext treats a non-empty result as failure.
        /// </summary>
        private string ValidateDnsNames()
        {
            StringBuilder sb = new();
            foreach (var prop in typeof(SslDomainNamesModel).GetProperties())
            {
                // DnsName1 is exempt because it holds the common name itself; the other names are
                // checked against it.
                if (prop.Name == "Title" || prop.Name == "IsVisible" || prop.Name == "IsExpanded" || prop.Name == "DnsName1") //first dnsName is equal to common name
                {
                    continue;
                }

                var propVal = prop.GetValue(SslDomainNames) as GenericField<string>;
                if (string.IsNullOrWhiteSpace(propVal?.Value) is false)
                {
                    if (propVal.Value.EndsWith("." + ApplicantInfo?.CommonName?.Value) is false)
                    {
                        sb.AppendLine($"{propVal.Header?.Value} - {_locProv.GetVal("ServerCertSetInfoVMBase_DnsNameNotEqualToFirst")}");
                    }
                }
            }

            return sb.ToString();
        }

        #endregion

        #region "Helpers"
        /// <summary>
        /// Fills only empty selections, so values restored from the configuration are kept. Each
        /// empty field takes the ShortName of the first item in the list read on its line, which is
        /// the none entry where one was inserted.
        /// </summary>
        private void InitCbSelections()
        {
            if (string.IsNullOrWhiteSpace(ApplicantInfo.Country?.Value) && ApplicantInfo.Country is not null)
            {
                ApplicantInfo.Country.Value = Countries?.FirstOrDefault()?.ShortName;
            }

            if (string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdType?.Value) && OrganizationInfo.OrgIdType is not null)
            {
                OrganizationInfo.OrgIdType.Value = OrgIdTypes?.FirstOrDefault()?.ShortName;
            }

            if (string.IsNullOrWhiteSpace(OrganizationInfo.OrgCountry?.Value) && OrganizationInfo.OrgCountry is not null)
            {
                OrganizationInfo.OrgCountry.Value = Countries?.FirstOrDefault()?.ShortName;
            }
        }

        /// <summary>
        /// Switches validation off on every model that is set; the constructor calls this before
        /// any user input.
        /// </summary>
        public void DisableValidation()
        {
            ApplicantInfo?.DisableValidation();
            AddressInfo?.DisableValidation();
            OrganizationInfo?.DisableValidation();
            SslDomainNames?.DisableValidation();
            Psd2Info?.DisableValidation();
        }

        /// <summary>
        /// Switches validation back on for every model that is set, the counterpart of
        /// DisableValidation.
        /// </summary>
        public void EnableValidation()
        {
            ApplicantInfo?.EnableValidation();
            AddressInfo?.EnableValidation();
            OrganizationInfo?.EnableValidation();
            SslDomainNames?.EnableValidation();
            Psd2Info?.EnableValidation();
        }
        #endregion
    }
}
