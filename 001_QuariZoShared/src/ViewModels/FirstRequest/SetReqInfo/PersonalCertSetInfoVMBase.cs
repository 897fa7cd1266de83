/*
 * Backs the personal-certificate data-entry step of a first request. The constructor takes the
 * applicant, organization, address, certificate and mandate models from the loaded configuration,
 * fills the combobox lists, turns model validation off, builds the serial-number type lists and
 * applies the email-required rule. GoNext is the exit path: it runs quick required-field checks,
 * the org ID all-or-nothing check and several confirm dialogs, then builds and validates request
 * items for the main request and, for twin requests, the slave request. It then checks email
 * verification with the CA, saves the user XML element and moves to the key settings page.
 * Language switches re-localize every model and list through OnLanguageChanged, and
 * EnableValidation must be called after construction before GoNext can reject anything.
 */
using System.Text;
using System.Collections.ObjectModel;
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
using ICA.CertificateProfiles.Validators;
using ICA.NET.MVVM;
using Microsoft.Extensions.Logging;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using ICA.CertificateProfiles.Definitions.X509Names;

namespace QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo
{
    /// <summary>
    /// Base view model for the page; services are protected so derived view models can reach them,
    /// except the logger and CA client, which only this class uses.
    /// </summary>
    public class PersonalCertSetInfoVMBase : ObservableObject
    {

        #region Props
        /// <summary>
        /// The six model properties are taken from Config.UserDataSettings in the constructor, and
        /// GoNext, SaveFormData, the field rules and the helper methods below all read and write
        /// through them.
        /// </summary>
        public PersonInfoModel ApplicantInfo { get; set; }
        public OrganizationInfoModel OrganizationInfo { get; set; }
        public AddressInfoModel AddressInfo { get; set; }
        public CertificateInfoModel CertificateInfo { get; set; }
        public MandateInfoModel MandateInfo { get; set; }
        public MandateSpecificationsModel MandateSpecifications { get; set; }
        /// <summary>
        /// False once every specialization field is shown, so the add button can go.
        /// </summary>
        public bool AddMandateSpecializationIsEnabled { get; set; } = true;

        /// <summary>
        /// Combobox sources; each Countries, DocumentTypes or OrgIdTypes list gets a leading 'none'
        /// entry only when its field is configured as not required.
        /// </summary>
        public List<CbItemSource> ApplicantCountries { get; set; }
        public List<CbItemSource> OrgCountries { get; set; }
        public List<CbItemSource> ApplicantDocumentTypes { get; set; }
        public List<CbItemSource> OrgIdTypes { get; set; }
        public List<CbItemSource> MandateOrgIdTypes { get; set; }
        /// <summary>
        /// These three come from StartupSettings.MandateReqSettings and are null when that section
        /// is missing; the TrySet...OrgIdVal methods look companies up by name in the first two.
        /// </summary>
        public List<MandateCompanyModel> MandatorCompanies { get; set; }
        public List<MandateCompanyModel> OrgNamesColl { get; set; }
        public List<MandateTypeModel> MandateTypes { get; set; }

        /// <summary>
        /// Choices for serial-number types 1 and 2, rebuilt by InitSkSnTypes and InitSKSn2Type;
        /// they are observable so bound selects follow each Clear and Add.
        /// </summary>
        public ObservableCollection<CbItemSource> Sn1Types { get; set; }
        public ObservableCollection<CbItemSource> Sn2Types { get; set; }

        #endregion

        #region Services
        private readonly ILogger<PersonalCertSetInfoVMBase> _log;
        protected readonly INavigationManager _navManager;
        protected readonly ISnackBarService _snackBarService;
        protected readonly ILocProv _locProv;
        /// <summary>
        /// Holds ReqInfo, SlaveReqInfo and GeneralReqInfo, which GoNext fills with validated
        /// request items and SaveFormData with the user XML element.
        /// </summary>
        protected readonly RequestManager _reqManager;
        protected readonly NCConfigManager _configManager;
        protected readonly CbItemSourceService _cbItemSourceService;
        protected readonly IMsgDialog _msgService;
        /// <summary>
        /// Used only by GoNext, to ask whether the applicant's email is verified.
        /// </summary>
        private readonly ICAClient _caClient;
        #endregion

        public PersonalCertSetInfoVMBase(ILogger<PersonalCertSetInfoVMBase> log, INavigationManager navManager, ISnackBarService snackBarService, 
            ILocProv locProv, RequestManager reqManager, NCConfigManager configManager, 
            CbItemSourceService cbItemSourceService, IMsgDialog msgService, ICAClient caClient)
        {
            #region Inject services
            _log = log;
            _navManager = navManager;
            _snackBarService = snackBarService;
            _locProv = locProv;
            _reqManager = reqManager;
            _configManager = configManager;
            _cbItemSourceService = cbItemSourceService;
            _msgService = msgService;
            _caClient = caClient;
            #endregion

            #region Init model props
            ApplicantInfo = _configManager.Config.UserDataSettings.ApplicantInfo;
            OrganizationInfo = _configManager.Config.UserDataSettings.OrganizationInfo;
            AddressInfo = _configManager.Config.UserDataSettings.AddressInfo;
            CertificateInfo = _configManager.Config.UserDataSettings.CertificateInfo;
            MandateInfo = _configManager.Config.UserDataSettings.MandateInfo;
            MandateSpecifications = _configManager.Config.UserDataSettings.MandateSpecifications;
            #endregion

            #region Init combobox sources
            ApplicantCountries = _cbItemSourceService.Countries;
            // The test is false when the field itself or its IsRequired flag is null, so a field
            // missing from the configuration gets no 'none' entry.
            if (ApplicantInfo.Country?.IsRequired == false)
            {
                ApplicantCountries.Insert(0, _cbItemSourceService.CountryNone);
            }

            OrgCountries = _cbItemSourceService.Countries;
            if (OrganizationInfo.OrgCountry?.IsRequired == false)
            {
                OrgCountries.Insert(0, _cbItemSourceService.CountryNone);
            }

            ApplicantDocumentTypes = _cbItemSourceService.DocumentTypes;
            if (ApplicantInfo.DocumentType?.IsRequired == false)
            {
                ApplicantDocumentTypes.Insert(0, _cbItemSourceService.DocumentNone);
            }
            // The extra item with short name "SP" is added only when MandatarServiceCardType is
            // set, and lands at the end of the list, after any 'none' entry inserted above.
            if (!string.IsNullOrWhiteSpace(_configManager.Config.StartupSettings?.MandateReqSettings?.MandatarServiceCardType))
            {
                ApplicantDocumentTypes.Add(new CbItemSource("SP", "Služební průkaz", "Služobný preukaz", "Service card"));
            }

            OrgIdTypes = _cbItemSourceService.OrgIdTypes;
            if (OrganizationInfo.OrgIdType?.IsRequired == false)
            {
                OrgIdTypes.Insert(0, _cbItemSourceService.OrgIdNone);
            }

            MandateOrgIdTypes = _cbItemSourceService.OrgIdTypes;
            if (MandateInfo.OrgIdType?.IsRequired == false)
            {
                MandateOrgIdTypes.Insert(0, _cbItemSourceService.OrgIdNone);
            }

            // Companies and mandate types come straight from configuration, with no 'none' entry
            // added.
            MandatorCompanies = _configManager.Config.StartupSettings?.MandateReqSettings?.MandantCompanies;
            OrgNamesColl = _configManager.Config.StartupSettings?.MandateReqSettings?.MandatarCompanies;
            MandateTypes = _configManager.Config.StartupSettings?.MandateReqSettings?.MandateTypes;
            #endregion

            // Validation stays off from here on; until a caller runs EnableValidation, the IsValid
            // checks in GoNext cannot fail.
            DisableValidation();

            // Needs ApplicantInfo and CertificateInfo set above, because it reads the applicant
            // country and writes Sn1Type and Sn2Type.
            InitSkSnTypes();

            // Runs once here so the Email field's enabled and required state matches the
            // EmailIsRequired checkbox loaded from configuration.
            TryApplyEmailIsRequiredRules();

            // Calls the handler once so long names match the configured language (cs when unset)
            // before the first display, then subscribes for later switches.
            OnLanguageChanged(_configManager.Config.Language ?? AppLanguage.cs);
            _locProv.LangChanged += OnLanguageChanged;
        }

        /// <summary>
        /// Detaches the language handler from the localization provider's LangChanged event.
        /// </summary>
        ~PersonalCertSetInfoVMBase()
        {
            _locProv.LangChanged -= OnLanguageChanged;
        }

        /// <summary>
        /// Re-localizes the view: the five models refresh their own values and every combobox item
        /// updates its LongName to newLang; each model, list and item is null-checked first.
        /// </summary>
        private void OnLanguageChanged(AppLanguage newLang)
        {
            ApplicantInfo?.RefreshValues();
            OrganizationInfo?.RefreshValues();
            AddressInfo?.RefreshValues();
            CertificateInfo?.RefreshValues();
            MandateInfo?.RefreshValues();

            ApplicantCountries?.ForEach(x => x.LongName?.UpdateValue(newLang));
            OrgCountries?.ForEach(x => x.LongName?.UpdateValue(newLang));
            ApplicantDocumentTypes?.ForEach(x => x.LongName?.UpdateValue(newLang));
            OrgIdTypes?.ForEach(x => x.LongName?.UpdateValue(newLang));
            MandateOrgIdTypes?.ForEach(x => x.LongName?.UpdateValue(newLang));

            if (Sn1Types != null)
            {
                foreach (var item in Sn1Types)
                {
                    item?.LongName?.UpdateValue(newLang);
                }
            }
            if (Sn2Types != null)
            {
                foreach (var item in Sn2Types)
                {
                    item?.LongName?.UpdateValue(newLang);
                }
            }
        }

        #region PUBLIC UTILS
        /// <summary>
        /// Can apply copying rules to model - check DataCopyRulesUpdater implementation
        /// </summary>
        /// <param name="propPath"></param>
        public void TryApplyRules(string propPath)
        {
            // Copy rules run before join-and-copy rules for the property path that changed, with
            // this view model passed as the object the rules work on; a missing FieldRules section
            // passes null rule lists.
            FieldRulesUtils.ApplyCopyRules(_log, _configManager.Config?.FieldRules?.CopyRules, this, propPath);
            FieldRulesUtils.ApplyJoinAndCopyRules(_log, _configManager.Config?.FieldRules?.JoinAndCopyRules, this, propPath);
        }

        /// <summary>
        /// Shows the next hidden mandate specialization field.
        /// </summary>
        public void AddMandateSpecialization()
        {
            // The button stays enabled only while MakeNextSpecializationVisible returns false; a
            // true result, or a null MandateSpecifications, disables it. OnPropertyChanged is
            // raised by hand because the auto-property does not raise it itself.
            AddMandateSpecializationIsEnabled = !(MandateSpecifications?.MakeNextSpecializationVisible() ?? true);
            OnPropertyChanged(nameof(AddMandateSpecializationIsEnabled));
        }

        /// <summary>
        /// Validate data entries and go next step of request creation
        /// </summary>
        /// <returns></returns>
        protected async Task GoNext()
        {
            // The checks run in a fixed order and any failure returns early, so request items are
            // stored, form data is saved and navigation happens only after every earlier step has
            // passed.
            try
            {
                #region Fast control for required values
                _log.LogInformation("GoNext...");
                // All five results are computed before the combined test, so every model's IsValid
                // runs even when an earlier one already failed.
                var appInfoIsValid = ApplicantInfo.IsValid();
                var orgInfoIsValid = OrganizationInfo.IsValid();
                var addInfoIsValid = AddressInfo.IsValid();
                var mandateInfoIsValid = MandateInfo.IsValid();
                // CertificateInfo is checked only when IsSkIkMpsv is true; in every other case it
                // counts as valid.
                var certInfoIsValid = CertificateInfo.IsSkIkMpsv?.Value == true ? CertificateInfo.IsValid() : true;
                if (!appInfoIsValid || !orgInfoIsValid || !addInfoIsValid || !mandateInfoIsValid || !certInfoIsValid)
                {
                    _log.LogWarning("Input fields are invalid. Cancelling go next");
                    _snackBarService.ShowDefaultSnack(_locProv.GetVal("PersonalCertSetInfoVMBase_RequiredFieldsNotFilled"), 6000);
                    return;
                }
                #endregion

                #region Org ID validation
                // Applies only when country, ID type and ID value are all optional. Example:
                // country filled, type and value empty makes both the 'any filled' and 'any empty'
                // parts true, so an info dialog naming the three headers is shown and GoNext
                // stops. All three empty or all three filled passes.
                if (OrganizationInfo.OrgCountry.IsRequired == false && OrganizationInfo.OrgIdType.IsRequired == false 
                    && OrganizationInfo.OrgIdValue.IsRequired == false && (!string.IsNullOrWhiteSpace(OrganizationInfo.OrgCountry.Value) ||
                    !string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdType.Value) || !string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdValue.Value)) && 
                    (string.IsNullOrWhiteSpace(OrganizationInfo.OrgCountry.Value) || string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdType.Value) || string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdValue.Value)))
                {
                    // Do not permit to continue, when Org ID is not filled whole
                    await _msgService.ShowInfoAsync($"{_locProv.GetVal("PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart1")} " +
                        $"({OrganizationInfo.OrgCountry.Header.Value}, {OrganizationInfo.OrgIdType.Header.Value}, {OrganizationInfo.OrgIdValue.Header.Value}). " +
                        $"{_locProv.GetVal("PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart2")}");
                    return;
                }
                #endregion

                #region SK special - possible value mix when "rodné číslo" is typed into "Identifikace dokladu" when "Český způsob" is selected
                // Because we allow it - we warn user, that it is probably not correct setup
                if (CertificateInfo.IsSkIkMpsv?.Value == true && CertificateInfo.Sn1Type?.Value == "PNO")
                {
                    _log.LogInformation("SK IKMPS, validating special sn values");
                    // A non-blank result from ValidatePersonalIdNumber is an error text; it only
                    // asks the user, who may still confirm and go on.
                    var sn1ValidationResult = ValidationHelper.ValidatePersonalIdNumber(CertificateInfo?.Sn1Value?.Value, _locProv);
                    if (!string.IsNullOrWhiteSpace(sn1ValidationResult))
                    {
                        var continueAnyway = await _msgService.ShowQuestionAsync($"{_locProv.GetVal("PersonalCertSetInfoVMBase_BirthNumberErr")} - {sn1ValidationResult}" +
                            $"{Environment.NewLine}{_locProv.GetVal("PersonalCertSetInfoVMBase_WantToContinue")}");
                        if (!continueAnyway)
                        {
                            _log.LogWarning("SK MPSV, sn are invalid. Cancelling GoNext");
                            return;
                        }
                        _log.LogWarning("SK MPSV sn with birth number is probably incorrect, but user want to continue in request creation");
                    }
                }
                #endregion

                #region Title before & after valdiation
                // An unrecognized title before or after only asks; confirming continues, declining
                // stops GoNext. Blank titles are not checked.
                if (!string.IsNullOrWhiteSpace(ApplicantInfo?.TitleBefore?.Value) && !TitlesUtils.CheckTitleBefore(ApplicantInfo.TitleBefore.Value))
                {
                    var continueAnyway = await _msgService.ShowQuestionAsync(_locProv.GetVal("PersonalCertSetInfoVMBase_TitleBeforeNotRecognized"));
                    if (!continueAnyway)
                    {
                        return;
                    }
                }
                if (!string.IsNullOrWhiteSpace(ApplicantInfo?.TitleAfter?.Value) && !TitlesUtils.CheckTitleAfter(ApplicantInfo.TitleAfter.Value))
                {
                    var continueAnyway = await _msgService.ShowQuestionAsync(_locProv.GetVal("PersonalCertSetInfoVMBase_TitleAfterNotRecognized"));
                    if (!continueAnyway)
                    {
                        return;
                    }
                }
                #endregion

                #region Validate profile
                bool isValid = false;
                ValidationErrorCollection validationErrors = null;
                _log.LogInformation("Personal - validating data against profile validator...");
                // Builds request items for the main ReqInfo from the five models; they replace
                // ReqInfo.ReqItems only when isValid is true and no errors came back. A true
                // isValid with a non-empty error list still counts as failure.
                var resultReqItems = _reqManager.MakeAndValidatePersonalCertificate(_reqManager.ReqInfo, ApplicantInfo, AddressInfo, OrganizationInfo, CertificateInfo, MandateInfo, 
                    out isValid, out validationErrors);
                if (!isValid || validationErrors?.Count > 0)
                {
                    await PrintValidationErrorsAsync(validationErrors);
                    return;
                }
                else
                {
                    _reqManager.ReqInfo.ReqItems = resultReqItems;
                }
                #endregion

                #region Slave profile
                // Twin requests run the same models through validation a second time against
                // SlaveReqInfo; if this fails, the main request's items stored above stay in
                // place.
                if (_reqManager.GeneralReqInfo.IsTwinsRequst == true)
                {
                    bool isSlaveValid = false;
                    ValidationErrorCollection slaveValidationErrors = new ValidationErrorCollection();
                    _log.LogInformation("Req is Twins - validating slave req part...");
                    var resultSlaveReqItems = _reqManager.MakeAndValidatePersonalCertificate(_reqManager.SlaveReqInfo, ApplicantInfo, AddressInfo, OrganizationInfo, CertificateInfo, MandateInfo,
                        out isSlaveValid, out slaveValidationErrors);
                    if (!isSlaveValid || slaveValidationErrors?.Count > 0)
                    {
                        await PrintValidationErrorsAsync(slaveValidationErrors);
                        return;
                    }
                    else
                    {
                        _reqManager.SlaveReqInfo.ReqItems = resultSlaveReqItems;
                    }
                }
                #endregion

                #region Email - verification
                // Must run after ReqItems was set above, since the common name is read from it. An
                // unverified email only shows an info dialog and does not stop GoNext.
                if (!string.IsNullOrWhiteSpace(ApplicantInfo.Email?.Value))
                {
                    _log.LogInformation("Email is filled, checking if it is verified...");
                    await _msgService.ShowWaitDialogAsync(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNext_EmailVerify"));
                    // Takes the Data of the first item with OID_CN; when there is none, an empty
                    // string is sent to the CA instead.
                    var commonName = _reqManager.ReqInfo.ReqItems?.FirstOrDefault(x => x.OID == OidType.OID_CN)?.Data;
                    var isVerified = await _caClient.IsEmailVerifiedAsync(ApplicantInfo.Email.Value, commonName ?? "");
                    _msgService.HideWaitDialog();
                    if (!isVerified)
                    {
                        await _msgService.ShowInfoAsync(string.Format(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNext_EmailNotVerified"), ApplicantInfo.Email.Value));
                    }
                } 
                #endregion

                // Special project rules
                _reqManager.TryApplyProjectRules(_configManager.Config?.StartupSettings?.SpecialProjectName, ApplicantInfo);

                _log.LogInformation("Profile validation SUCESSFULL. Proceeding on next step.");

                // Saving comes before navigation so the key settings page finds XmlReqUserData
                // already set.
                SaveFormData();
                _navManager.SetUc(PageNames.SetKeyInfo);
            }
            catch (Exception ex)
            {
                // Hides the wait dialog in case the exception came from the email check while it
                // was shown; every failure in GoNext ends in a snackbar carrying the exception
                // message.
                _msgService.HideWaitDialog();
                _log.LogError(ex, "SharedSetProfile FAILED!!!");
                _snackBarService.ShowDefaultSnack($"{_locProv.GetVal("PersonalCertSetInfoVMBase_GoNextFailed")} - {ex.Message}", 6000);
            }
        }


        /// <summary>
        /// Print message box with validation errors
        /// </summary>
        /// <param name="errors"></param>
        /// <returns></returns>
        private async Task PrintValidationErrorsAsync(ValidationErrorCollection errors)
        {
            // Builds one message: a localized heading, one line per error, then a localized
            // closing part, shown in a single error dialog.
            _log.LogWarning("Validation FAILED!!! Displaying errors");
            StringBuilder sb = new StringBuilder();
            sb.Append($"{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart1")}:" +
                $"{Environment.NewLine}{Environment.NewLine}");
            foreach (var err in errors)
            {
                // Prefers the localized text for ErrMsgResKey; when that is blank, the line falls
                // back to "PropertyName - ErrorMessage".
                var msg = _locProv.GetVal(err.ErrMsgResKey);
                if (!string.IsNullOrWhiteSpace(msg))
                {
                    sb.AppendLine(msg);
                }
                else
                {
                    sb.AppendLine($"{err.PropertyName} - {err.ErrorMessage}");
                }
            }
            sb.Append($"{Environment.NewLine}{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart2")}");

            await _msgService.ShowErrorAsync(sb.ToString());
        }

        /// <summary>
        /// When GoNext - save data
        /// </summary>
        private void SaveFormData()
        {
            _log.LogInformation("Saving form data...");

            // Because structure of user fields can be changed by dynamic creating certificate profiles validators - need to create new XmlRollerequest.Req.User element, instead of static usage
            var reqUser = TalnevoRequestUtils.GetUserElement(_reqManager.ReqInfo, ApplicantInfo, OrganizationInfo, AddressInfo, CertificateInfo);
            _reqManager.ReqInfo.XmlReqUserData = reqUser;

            // Copies IsIkMpsv, a different flag from IsSkIkMpsv, which GoNext uses to decide on
            // certificate validation.
            _reqManager.ReqInfo.IsIkMpsv = CertificateInfo?.IsIkMpsv?.Value;

            // Twins, real second people- user is changed
            if (_reqManager.GeneralReqInfo.IsTwinsRequst == true)
            {
                _log.LogInformation("Saving slave request form data...");
                // The slave request gets its own user element, built against SlaveReqInfo from the
                // same five models.
                _reqManager.SlaveReqInfo.XmlReqUserData = TalnevoRequestUtils.GetUserElement(_reqManager.SlaveReqInfo, ApplicantInfo, OrganizationInfo, AddressInfo, CertificateInfo);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the serial-number type lists from the applicant country; it also calls
        /// InitSKSn2Type, so both lists and their selected values change together.
        /// </summary>
        public void InitSkSnTypes()
        {
            Sn1Types ??= new ObservableCollection<CbItemSource>();
            Sn2Types ??= new ObservableCollection<CbItemSource>();

            // Requests that are not SK-qualified keep whatever the lists hold; the two ??= lines
            // above still make sure both collections exist for binding and for OnLanguageChanged.
            if (_reqManager.ReqInfo.IsSkQualified == false) { return; }

            Sn1Types.Clear();
            Sn2Types.Clear();

            // For an SK applicant, type 1 offers only the item with short name "PNO", which is
            // also selected.
            if (ApplicantInfo?.Country?.Value == "SK")
            {
                CbItemSource item = new CbItemSource("PNO", "Rodné číslo", "Rodné číslo", "Person identification number");
                item.LongName.UpdateValue(_configManager.Config.Language ?? AppLanguage.cs);
                Sn1Types.Add(item);
                // Init <select> selected value
                CertificateInfo.Sn1Type.Value = Sn1Types.FirstOrDefault()?.ShortName;

                InitSKSn2Type();
            }
            else // other countries than SK
            {
                // Other countries get the standard document types; the current choice is kept
                // unless it is blank or "PNO", which is not in this list, and then the first type
                // is selected.
                AddClassicDocTypes(Sn1Types);
                if (string.IsNullOrWhiteSpace(CertificateInfo.Sn1Type?.Value) || CertificateInfo.Sn1Type?.Value == "PNO")
                {
                    // Init <select> selected value
                    CertificateInfo.Sn1Type.Value = Sn1Types.FirstOrDefault()?.ShortName;
                }
                InitSKSn2Type();
            }
        }

        /// <summary>
        /// Fills type 2 with the document types minus the one chosen for type 1, then selects the
        /// first remaining one. Example: types A, B, C with type 1 = A leave B and C, and B is
        /// selected. When type 1 is "PNO", nothing is removed.
        /// </summary>
        public void InitSKSn2Type()
        {
            Sn2Types.Clear();
            AddClassicDocTypes(Sn2Types);
            // When no item matches, Remove gets null and the list is left unchanged.
            Sn2Types.Remove(Sn2Types?.FirstOrDefault(x => x.ShortName == CertificateInfo.Sn1Type?.Value));
            CertificateInfo.Sn2Type.Value = Sn2Types?.FirstOrDefault()?.ShortName;
        }

        // Inicialize standart identity types
        private void AddClassicDocTypes(ObservableCollection<CbItemSource> coll)
        {
            // Each document type gets its LongName set to the configured language (cs when unset)
            // before it is added to the given list.
            var docTypes = _cbItemSourceService.DocumentTypes;
            if (docTypes == null) { return; }
            foreach (var item in docTypes)
            {
                item.LongName.UpdateValue(_configManager.Config.Language ?? AppLanguage.cs);
                coll.Add(item);
            }
        }

        /// <summary>
        /// Podle vybraneho nazvu organizace se id organizace ze selektu zkopiruje do textboxu OrgIdValue
        /// v OrganizationInfo. Pokud nazev neni vybran nebo organizace nema id, hodnota se nemeni.
        /// </summary>
        public void TrySetOrgIdValFromOrgNames()
        {
            if (string.IsNullOrWhiteSpace(OrganizationInfo.OrgNameSelect?.Value)) { return; }
            // Matching is by exact Name equality, and the first match wins when names repeat.
            var comp = OrgNamesColl.FirstOrDefault(x => x.Name == OrganizationInfo.OrgNameSelect.Value);
            if (string.IsNullOrEmpty(comp?.OrgId)) { return; }
            OrganizationInfo.OrgIdValue.Value = comp.OrgId;
        }

        /// Stejne jako TrySetOrgIdValFromOrgNames, ale pro data mandantske organizace
        public void TrySetMandantOrgIdValFromMandantOrgNames()
        {
            if (string.IsNullOrWhiteSpace(MandateInfo.OrgNameSelect?.Value)) { return; }
            // Fills MandateInfo.OrgId from MandatorCompanies, using the same exact, first-match
            // name lookup.
            var comp = MandatorCompanies.FirstOrDefault(x => x.Name == MandateInfo.OrgNameSelect.Value);
            if (string.IsNullOrEmpty(comp?.OrgId)) { return; }
            MandateInfo.OrgId.Value = comp.OrgId;
        }

        /// <summary>
        /// In admin portals  - we must init model and then disable all validation rules,
        /// BUT!!! Repopulate data - after init - because we nee init/create empty structures like CertificateInfoModel
        /// </summary>
        public void DisableValidation()
        {
            // Called from the constructor, so a new instance starts with validation off on all
            // five models.
            ApplicantInfo.DisableValidation();
            AddressInfo.DisableValidation();
            OrganizationInfo.DisableValidation();
            CertificateInfo.DisableValidation();
            MandateInfo.DisableValidation();
        }

        /// <summary>
        /// In request creation - We must call this after DisableValidation and repopulation - otherwise
        /// Validation doesn't work - will return always true!!!
        /// </summary>
        public void EnableValidation()
        {
            // Turns validation back on for the same five models that DisableValidation turned off.
            ApplicantInfo.EnableValidation();
            AddressInfo.EnableValidation();
            OrganizationInfo.EnableValidation();
            CertificateInfo.EnableValidation();
            MandateInfo.EnableValidation();
        }

        /// <summary>
        /// Because of specific requirements to Email attribute, which can be not required, optional, 
        /// specific actions(enable / disable) must be taken based on the value of EmailIsRequired field
        /// EmailIsRequired is directed "bool" type which is specified in CheckboxObject config
        /// ApplyRules can mean for example: input field is greyed and value is emptied
        /// </summary>
        public void TryApplyEmailIsRequiredRules()
        {
            // Check if config visibility is true and config requiredness is true
            if (ApplicantInfo.EmailIsRequired.IsVisible == true && ApplicantInfo.EmailIsRequired.IsRequired == true)
            {
                // Check if email should be required
                if (ApplicantInfo.EmailIsRequired.Value == true)
                {
                    // Nothing changes here unless the EmailIsRequired checkbox is both visible and
                    // required; in every other case Email keeps its configured state.
                    ApplicantInfo.Email.IsEnabled = true;
                    ApplicantInfo.Email.IsRequired = true;
                }
                else
                {
                    // Otherwise set field to disable, make email optional and empty out the value
                    ApplicantInfo.Email.IsEnabled = false;
                    ApplicantInfo.Email.IsRequired = false;
                    // The cleared value also means GoNext skips email verification, which runs
                    // only for a non-blank Email.
                    ApplicantInfo.Email.Value = "";
                }
            }
        }
    }
}
